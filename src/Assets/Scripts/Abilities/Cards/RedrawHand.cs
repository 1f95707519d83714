/*
 * Discards the whole hand and then draws as many cards as it held; e.g. a hand of 4 is discarded
 * and 4 cards are drawn.
 */
using UnityEngine;

public class RedrawHand : Ability
{
    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            int amountToDraw = GetPlayer().cardsInHand.Count;
            if (amountToDraw > 0)
            {
                // Iterates a ToArray snapshot so the hand list can change during the discards.
                foreach (Card card in GetPlayer().cardsInHand.ToArray())
                {
                    card.DiscardThisCard();
                }
            }

            for (int i = 0; i < amountToDraw; i++)
            {
                GetPlayer().DrawACard();
            }
        }
    }
}
