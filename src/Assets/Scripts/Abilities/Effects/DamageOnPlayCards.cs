/*
 * Extends Damage to run its PerformAbility once the owner has played numberOfCardsToTrigger
 * qualifying cards in one turn. A card qualifies on a tag match or, with notMatching, on a
 * mismatch.
 */
using UnityEngine;

public class DamageOnPlayCards : Damage
{
    public int numberOfCardsToTrigger;
    public CardTag cardTagToMatch;
    public bool notMatching;
    public int cardsPlayedThisTurn;

    public override void CardPlayed(Card card)
    {
        base.CardPlayed(card);

        if (card.cardOwner == GetPlayer())
        {
            if ((card.tags.Contains(cardTagToMatch) || cardTagToMatch == CardTag.Any) && !notMatching ||
                (!card.tags.Contains(cardTagToMatch)) && notMatching)
            {
                cardsPlayedThisTurn++;

                // The test is equality and the count resets on firing, so with 3 the third
                // qualifying card fires and a sixth fires again in the same turn. The owner's turn
                // start also resets the count.
                if (cardsPlayedThisTurn == numberOfCardsToTrigger)
                {
                    cardsPlayedThisTurn = 0;
                    MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
                    {
                        PerformAbility();
                    });
                }
            }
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
}
