/*
 * Adds chargesToChange to this effect's charges each time its owner plays a card tagged
 * tagToMatch, or any card for Any. With resetToOneStartOfTurn, charges go back to 1 when the
 * owner's turn starts.
 */
using UnityEngine;

public class AlterChargesOnPlayCards : Ability
{
    public CardTag tagToMatch;
    public int chargesToChange;
    public bool resetToOneStartOfTurn;

    public override void CardPlayed(Card card)
    {
        base.CardPlayed(card);

        if (card.cardOwner == GetPlayer())
        {
            if (tagToMatch == CardTag.Any || card.tags.Contains(tagToMatch))
            {
                GetEffect().charges += chargesToChange;
            }
        }
    }

    public override void PlayerStartedTurn(Player player)
    {
        base.PlayerStartedTurn(player);

        if (player == GetPlayer() && resetToOneStartOfTurn)
        {
            GetEffect().charges = 1;
        }
    }
}
