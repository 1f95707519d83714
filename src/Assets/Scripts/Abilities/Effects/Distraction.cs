/*
 * Counts the owner's cards played since their turn started. CanCounterCard is true only for the
 * owner's own card when none has been played yet this turn.
 */
using UnityEngine;

public class Distraction : Ability
{
    public int cardsPlayedThisTurn;

    public override void CardPlayed(Card card)
    {
        base.CardPlayed(card);

        if (card.cardOwner == GetPlayer())
        {
            cardsPlayedThisTurn++;
        }
    }

    public override void PlayerStartedTurn(Player player)
    {
        base.PlayerStartedTurn(player);

        if (player == GetPlayer())
        {
            cardsPlayedThisTurn = 0;
        }
    }

    public bool CanCounterCard(Card card)
    {
        return card.cardOwner == GetPlayer() && cardsPlayedThisTurn == 0;
    }
}
