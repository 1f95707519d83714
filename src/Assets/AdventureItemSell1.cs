/*
 * Random event offering to sell one randomly chosen owned card for gold. Accepting removes the
 * card from allOwnedCards and fused cards and adds the price. An empty collection removes the
 * event.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureItemSell1 : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        if (MenuControl.Instance.battleMenu.player.allOwnedCards.Count < 1)
        {
            MenuControl.Instance.adventureMenu.RemoveItem();
            return;
        }

        // The price is the next shop purchase cost but never below 10. For example, a cost of 25
        // gives 25, and a cost of 4 gives 10.
        int sellPrice = Mathf.Max(10, MenuControl.Instance.shopMenu.NextCost(ShopMode.Purchase));

        int index2 = Random.Range(0, MenuControl.Instance.battleMenu.player.allOwnedCards.Count);
        Card cardToSell = MenuControl.Instance.battleMenu.player.allOwnedCards[index2];

        System.Action<Card> performSell = delegate (Card selectedCard)
        {
            MenuControl.Instance.battleMenu.player.allOwnedCards.Remove(selectedCard);
            MenuControl.Instance.fusedCardsMenu.RemoveFusedCard(selectedCard);
            MenuControl.Instance.heroMenu.AddGold(sellPrice);
        };

        // The prompt is a format string whose {0} receives the price.
        MenuControl.Instance.singleChoiceMenu.ShowGenericChoices(string.Format(GetPrompt(), sellPrice), cardToSell, performSell, true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
