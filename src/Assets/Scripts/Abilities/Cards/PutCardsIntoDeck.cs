/*
 * Inserts fresh copies of a card into either the owner's or the opponent's library. The copied
 * card is cardTemplate, or this card's own templateCard when copyThisCard is set. The insertion
 * index is picked from onTop and onBottom before the copy loop runs.
 */
using UnityEngine;

public class PutCardsIntoDeck : Ability
{
    public bool intoYourOwnDeck;
    public Card cardTemplate;
    public bool copyThisCard;
    public int copies;
    public bool onTop;
    public bool onBottom;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            Card cardToPutIntoDeck = cardTemplate;
            if (copyThisCard)
            {
                cardToPutIntoDeck = GetCard().templateCard;
            }

            // Stays -1 when neither onTop nor onBottom is set; onTop wins if both are set.
            int index = -1;

            if (intoYourOwnDeck)
            {
                if (onTop)
                {
                    index = 0;
                }
                else if (onBottom)
                {
                    // Computed once from the library size before any copies are added, so every
                    // copy is given the same index.
                    index = GetPlayer().cardsInLibrary.Count - 1;
                }

                for (int i = 0; i < copies; i++)
                {
                    cardToPutIntoDeck.CopyThisCard(GetPlayer()).PutThisCardInLibrary(index);
                }
            }
            else
            {
                if (onTop)
                {
                    index = 0;
                }
                else if (onBottom)
                {
                    index = GetPlayer().GetOpponent().cardsInLibrary.Count - 1;
                }

                for (int i = 0; i < copies; i++)
                {
                    cardToPutIntoDeck.CopyThisCard(GetPlayer().GetOpponent()).PutThisCardInLibrary(index);
                }
            }
        }
    }
}
