/*
 * Exhausts up to cardsToRemove randomly chosen opponent cards, drawn from library, hand and
 * discard pile together. Only cards that share at least one tag with tagsToMatch count. Candidates
 * are gathered once and each pick is removed from the list, so no card is chosen twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoveCardsFromEnemyAtRandom : Ability
{
    public int cardsToRemove;
    /// <summary>
    /// An empty list matches no card, so nothing is removed.
    /// </summary>
    public List<CardTag> tagsToMatch = new List<CardTag>();

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            List<Card> possibleCards = new List<Card>();

            foreach (Card card in GetPlayer().GetOpponent().cardsInLibrary)
            {
                if (Overlap(card.tags, tagsToMatch))
                {
                    possibleCards.Add(card);
                }
            }
            foreach (Card card in GetPlayer().GetOpponent().cardsInHand)
            {
                if (Overlap(card.tags, tagsToMatch))
                {
                    possibleCards.Add(card);
                }
            }
            foreach (Card card in GetPlayer().GetOpponent().cardsInDiscard)
            {
                if (Overlap(card.tags, tagsToMatch))
                {
                    possibleCards.Add(card);
                }
            }

            // With fewer candidates than cardsToRemove, e.g. 2 candidates and 5 to remove, only
            // those 2 are exhausted.
            for (int i = 0; i < cardsToRemove; i++)
            {
                if (possibleCards.Count > 0)
                {
                    Card card = possibleCards[UnityEngine.Random.Range(0, possibleCards.Count)];
                    possibleCards.Remove(card);
                    card.ExhaustThisCard();
                }
            }
        }
    }

    /// <summary>
    /// Reports whether any tag appears in both lists; if either list is empty the result is false.
    /// </summary>
    private bool Overlap(List<CardTag> tags1, List<CardTag> tags2)
    {
        foreach (CardTag tag1 in tags1)
        {
            foreach (CardTag tag2 in tags2)
            {
                if (tag1 == tag2)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
