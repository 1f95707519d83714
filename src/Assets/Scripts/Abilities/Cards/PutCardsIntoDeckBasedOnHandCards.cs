/*
 * Adds one copy of cardTemplate to a library per card in a chosen hand. yourHand picks whose hand
 * is counted and intoYourOwnDeck picks whose library receives the copies, so the two choices are
 * independent.
 */
using UnityEngine;

public class PutCardsIntoDeckBasedOnHandCards : Ability
{
    public bool intoYourOwnDeck;
    public Card cardTemplate;
    public bool yourHand;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            // Counted before any copy is made; a hand of 4 gives 4 copies and an empty hand gives
            // none.
            int cardsInHand = 0;
            if (yourHand)
            {
                cardsInHand = GetPlayer().cardsInHand.Count;
            }
            else
            {
                cardsInHand = GetPlayer().GetOpponent().cardsInHand.Count;
            }

            if (intoYourOwnDeck)
            {
                for (int i = 0; i < cardsInHand; i++)
                {
                    cardTemplate.CopyThisCard(GetPlayer()).PutThisCardInLibrary(-1);
                }
            }
            else
            {
                for (int i = 0; i < cardsInHand; i++)
                {
                    cardTemplate.CopyThisCard(GetPlayer().GetOpponent()).PutThisCardInLibrary(-1);
                }
            }
        }
    }
}
