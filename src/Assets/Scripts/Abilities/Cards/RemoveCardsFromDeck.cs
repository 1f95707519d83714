/*
 * Exhausts every card matching tagToMatch, or every card when it is Any, from a library and
 * discard pile. myDeck selects this player's piles and enemyDeck selects the opponent's. The two
 * flags are independent, so both, either or neither side can be affected, and hands are never
 * touched.
 */
using UnityEngine;

public class RemoveCardsFromDeck : Ability
{
    public CardTag tagToMatch = CardTag.Any;
    public bool myDeck = true;
    public bool enemyDeck = false;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (myDeck)
            {
                // Each pile is walked through a ToArray snapshot so exhausting can change the list
                // without breaking the loop.
                foreach (Card card in GetPlayer().cardsInLibrary.ToArray())
                {
                    if (tagToMatch == CardTag.Any || card.tags.Contains(tagToMatch))
                    {
                        card.ExhaustThisCard();
                    }
                }
                foreach (Card card in GetPlayer().cardsInDiscard.ToArray())
                {
                    if (tagToMatch == CardTag.Any || card.tags.Contains(tagToMatch))
                    {
                        card.ExhaustThisCard();
                    }
                }
            }
            if (enemyDeck)
            {
                foreach (Card card in GetPlayer().GetOpponent().cardsInLibrary.ToArray())
                {
                    if (tagToMatch == CardTag.Any || card.tags.Contains(tagToMatch))
                    {
                        card.ExhaustThisCard();
                    }
                }
                foreach (Card card in GetPlayer().GetOpponent().cardsInDiscard.ToArray())
                {
                    if (tagToMatch == CardTag.Any || card.tags.Contains(tagToMatch))
                    {
                        card.ExhaustThisCard();
                    }
                }
            }
        }
    }
}
