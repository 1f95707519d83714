/*
 * Exchanges hands by exhausting every card in both hands. Each side is then given copies of the
 * other side's former cards through DrawThisCard.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwapHands : Ability
{
    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            // Both hands are copied into lists first, so the original cards are still known after
            // being exhausted and the copy loops use the pre-swap contents.
            List<Card> myHand = new List<Card>();
            myHand.AddRange(GetPlayer().cardsInHand);
            List<Card> theirHand = new List<Card>();
            theirHand.AddRange(GetPlayer().GetOpponent().cardsInHand);

            foreach (Card card in myHand)
            {
                card.ExhaustThisCard();
            }
            foreach (Card card in theirHand)
            {
                card.ExhaustThisCard();
            }

            foreach (Card card in myHand)
            {
                card.CopyThisCard(GetPlayer().GetOpponent()).DrawThisCard();
            }
            foreach (Card card in theirHand)
            {
                card.CopyThisCard(GetPlayer()).DrawThisCard();
            }
        }
    }
}
