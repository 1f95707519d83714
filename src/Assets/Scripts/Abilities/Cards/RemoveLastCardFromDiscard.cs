/*
 * Exhausts the card at the end of the discard list, for this player when fromSelf is set and for
 * the opponent when fromEnemy is set. The flags are independent, and an empty pile is skipped.
 */
using UnityEngine;

public class RemoveLastCardFromDiscard : Ability
{
    public bool fromSelf;
    public bool fromEnemy;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (fromSelf)
            {
                if (GetPlayer().cardsInDiscard.Count > 0)
                {
                    GetPlayer().cardsInDiscard[GetPlayer().cardsInDiscard.Count - 1].ExhaustThisCard();
                }
            }
            if (fromEnemy)
            {
                if (GetPlayer().GetOpponent().cardsInDiscard.Count > 0)
                {
                    GetPlayer().GetOpponent().cardsInDiscard[GetPlayer().GetOpponent().cardsInDiscard.Count - 1].ExhaustThisCard();
                }
            }
        }
    }
}
