/*
 * Moves cards from a hand into a library one at a time, cardsToPutIntoDeck times. Each pass
 * rebuilds the candidate list from the current hand, filters it by tagToMatch unless that is Any,
 * and picks one card at random. The picked card goes to an index chosen from onTop and onBottom.
 * selfPutBack selects the owner's hand and library, otherwise the opponent's.
 */
using System.Collections.Generic;
using UnityEngine;

public class PutHandCardsIntoDeck : Ability
{
    public int cardsToPutIntoDeck;
    public bool selfPutBack;
    public bool onTop;
    public bool onBottom;
    public CardTag tagToMatch = CardTag.Any;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            // Candidates and index are recomputed on every pass, so each pass sees the hand and
            // library as the previous pass left them.
            for (int i = 0; i < cardsToPutIntoDeck; i++)
            {
                int index = -1;
                if (selfPutBack)
                {
                    if (onTop)
                    {
                        index = 0;
                    }
                    else if (onBottom)
                    {
                        index = GetPlayer().cardsInLibrary.Count - 1;
                    }

                    List<Card> possibleCards = new List<Card>();
                    possibleCards.AddRange(GetPlayer().cardsInHand);
                    // Removes non-matching cards while iterating a ToArray snapshot, since
                    // removing from a list while enumerating that same list would throw.
                    if (tagToMatch != CardTag.Any)
                    {
                        foreach (Card card in possibleCards.ToArray())
                        {
                            if (!card.tags.Contains(tagToMatch))
                            {
                                possibleCards.Remove(card);
                            }
                        }
                    }
                    // When no card qualifies, this pass is skipped without error. Random.Range
                    // with int arguments excludes the upper bound, so the pick is always a valid
                    // index.
                    if (possibleCards.Count > 0)
                    {
                        possibleCards[UnityEngine.Random.Range(0, possibleCards.Count)].PutThisCardInLibrary(index);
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

                    List<Card> possibleCards = new List<Card>();
                    possibleCards.AddRange(GetPlayer().GetOpponent().cardsInHand);
                    if (tagToMatch != CardTag.Any)
                    {
                        foreach (Card card in possibleCards.ToArray())
                        {
                            if (!card.tags.Contains(tagToMatch))
                            {
                                possibleCards.Remove(card);
                            }
                        }
                    }
                    if (possibleCards.Count > 0)
                    {
                        possibleCards[UnityEngine.Random.Range(0, possibleCards.Count)].PutThisCardInLibrary(index);
                    }
                }
            }
        }
    }
}
