/*
 * Random event that offers three different owned cards and lets the player remove one. The removed
 * card leaves allOwnedCards and the fused cards menu. With fewer than three owned cards the event
 * removes itself instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureItemRemove1From3 : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        if (MenuControl.Instance.battleMenu.player.allOwnedCards.Count < 3)
        {
            MenuControl.Instance.adventureMenu.RemoveItem();
        }
        else
        {
            List<int> cardIndexes = new List<int>();
            // Indexes are drawn until three distinct ones exist. With exactly three owned cards,
            // all of them are offered.
            while (cardIndexes.Count < 3)
            {
                int newCardIndex = Random.Range(0, MenuControl.Instance.battleMenu.player.allOwnedCards.Count);
                if (!cardIndexes.Contains(newCardIndex))
                {
                    cardIndexes.Add(newCardIndex);
                }
            }

            List<Card> cardsToRemove = new List<Card>();
            foreach (int cardIndex in cardIndexes)
            {
                cardsToRemove.Add(MenuControl.Instance.battleMenu.player.allOwnedCards[cardIndex]);
            }

            // Runs only for the card the player picks in the choice menu.
            System.Action<Card> performRemove = delegate (Card selectedCard)
            {
                MenuControl.Instance.battleMenu.player.allOwnedCards.Remove(selectedCard);
                MenuControl.Instance.fusedCardsMenu.RemoveFusedCard(selectedCard);
            };

            MenuControl.Instance.choiceMenu.ShowGenericUpTo3Choices(GetPrompt(), cardsToRemove, performRemove);
        }
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
