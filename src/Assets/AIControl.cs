/*
 * Chooses one step of the computer opponent's turn. It plays the first affordable card in hand
 * that the card itself approves. Failing that, it discards the most expensive card if another card
 * costing 0 mana and 1 action stays in hand. Otherwise it reports that nothing was done.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AIControl : MonoBehaviour
{
    /// <summary>
    /// Returns false after one play or discard, and true when no action was taken.
    /// </summary>
    public bool PlayTurn(Player aIPlayer)
    {
        foreach (Card card in aIPlayer.cardsInHand)
        {
            if (card.CanAffordCost() && card.AIShouldPlay())
            {
                MenuControl.Instance.battleMenu.AIPlaysCard(card);
                return false;
            }
        }

        Card cheapCard = null;
        Card cardToDiscard = null;
        // The highest mana plus action cost comes first, and ties keep hand order because
        // OrderByDescending is stable.
        List<Card> cardsByCost = aIPlayer.cardsInHand.OrderByDescending(x => x.GetManaCost() + x.GetActionCost()).ToList();

        if (cardsByCost.Count > 0)
        {
            cardToDiscard = cardsByCost[0];

            foreach (Card card in aIPlayer.cardsInHand)
            {
                // Discarding happens only if a different card with 0 mana and 1 action cost
                // remains in hand.
                if (card.GetManaCost() == 0 && card.GetActionCost() == 1 && card != cardToDiscard)
                {
                    cheapCard = card;
                }
            }

            if (cardToDiscard != null && cheapCard != null)
            {
                MenuControl.Instance.battleMenu.AIDiscardsCard(cardToDiscard);
                return false;
            }
        }

        return true;
    }
}
