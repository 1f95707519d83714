/*
 * Creates `copies` new copies of cardTemplate, each owned by this player or, when intoYourOwnHand
 * is false, the opponent, and calls DrawThisCard on each one. A copies value of zero or less does
 * nothing.
 */
using UnityEngine;

public class PutCardsIntoHand : Ability
{
    public bool intoYourOwnHand;
    public Card cardTemplate;
    public int copies;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (intoYourOwnHand)
            {
                for (int i = 0; i < copies; i++)
                {
                    cardTemplate.CopyThisCard(GetPlayer()).DrawThisCard();
                }
            }
            else
            {
                for (int i = 0; i < copies; i++)
                {
                    cardTemplate.CopyThisCard(GetPlayer().GetOpponent()).DrawThisCard();
                }
            }
        }
    }
}
