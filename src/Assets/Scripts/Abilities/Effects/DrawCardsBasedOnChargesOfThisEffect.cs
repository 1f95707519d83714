/*
 * Draws one card per charge on this effect, for the opponent when enemyDraws is set and for the
 * owner otherwise; 0 or negative charges draw nothing.
 */
using UnityEngine;

public class DrawCardsBasedOnChargesOfThisEffect : Ability
{
    public bool enemyDraws;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            int drawAmount = GetEffect().charges;
            for (int i = 0; i < drawAmount; i++)
            {
                if (enemyDraws)
                {
                    GetPlayer().GetOpponent().DrawACard();
                }
                else
                {
                    GetPlayer().DrawACard();
                }
            }
        }
    }
}
