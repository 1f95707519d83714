/*
 * Adds one copy of cardTemplate to a library for every card in both discard piles combined: the
 * owner's library when intoYourOwnDeck is set, the opponent's otherwise.
 */
using UnityEngine;

public class PutCardsIntoDeckBasedOnDiscardPiles : Ability
{
    public bool intoYourOwnDeck;
    public Card cardTemplate;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            // Counted once up front; e.g. 3 own discards and 2 enemy discards add 5 copies, and
            // two empty piles add none.
            int totalCards = GetPlayer().cardsInDiscard.Count + GetPlayer().GetOpponent().cardsInDiscard.Count;

            if (intoYourOwnDeck)
            {
                for (int i = 0; i < totalCards; i++)
                {
                    cardTemplate.CopyThisCard(GetPlayer()).PutThisCardInLibrary(-1);
                }
            }
            else
            {
                for (int i = 0; i < totalCards; i++)
                {
                    cardTemplate.CopyThisCard(GetPlayer().GetOpponent()).PutThisCardInLibrary(-1);
                }
            }
        }
    }
}
