/*
 * Shows a treasure pick for one of three slots chosen by index 0 to 2. If that slot's cached
 * shopCards list is empty, it fills it with one random Loot card, one class card and one path
 * card, each different from the earlier picks. It then saves, so reopening gives the same offer.
 * It uses the same shopCards0 to shopCards2 lists as the card shop, so whichever fills a slot
 * first decides its contents.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureItemTreasure : AdventureItem
{
    public override void PerformItem(int index)
    {
        List<Card> cardsSelected = new List<Card>();

        //if we don't have cached cards, pick 1 : 1 : 1
        if ((index == 0 && MenuControl.Instance.adventureMenu.shopCards0.Count == 0) ||
            (index == 1 && MenuControl.Instance.adventureMenu.shopCards1.Count == 0) ||
            (index == 2 && MenuControl.Instance.adventureMenu.shopCards2.Count == 0))
        {
            //one loot card
            List<Card> lootCards = new List<Card>();
            lootCards.AddRange(MenuControl.Instance.heroMenu.FilterCardsWithTag(MenuControl.Instance.heroMenu.allCards, CardTag.Loot));
            // Needs at least one Loot card in allCards, or the indexing fails.
            cardsSelected.Add(lootCards[Random.Range(0, lootCards.Count)]);

            //one class card
            while (cardsSelected.Count < 2)
            {
                // Unlike the card shop, the level here is the raw areasVisited with no cap at 3.
                List<Card> classCards = MenuControl.Instance.heroMenu.FilterCardsOfLevel(MenuControl.Instance.heroMenu.heroClass.classCards, MenuControl.Instance.areaMenu.areasVisited);
                Card selectedClassCard = classCards[Random.Range(0, classCards.Count)];

                if (!cardsSelected.Contains(selectedClassCard))
                {
                    cardsSelected.Add(selectedClassCard);
                }
            }

            //one path card
            while (cardsSelected.Count < 3)
            {
                // The path card must differ from both earlier picks, with the same uncapped level.
                List<Card> pathCards = MenuControl.Instance.heroMenu.FilterCardsOfLevel(MenuControl.Instance.heroMenu.heroPath.pathCards, MenuControl.Instance.areaMenu.areasVisited);
                Card selectedPathCard = pathCards[Random.Range(0, pathCards.Count)];

                if (!cardsSelected.Contains(selectedPathCard))
                {
                    cardsSelected.Add(selectedPathCard);
                }
            }

            if (index == 0)
            {
                MenuControl.Instance.adventureMenu.shopCards0.AddRange(cardsSelected);
            }
            else if (index == 1)
            {
                MenuControl.Instance.adventureMenu.shopCards1.AddRange(cardsSelected);
            }
            else if (index == 2)
            {
                MenuControl.Instance.adventureMenu.shopCards2.AddRange(cardsSelected);
            }
            // Saves once the slot's cache is filled.
            MenuControl.Instance.dataControl.SaveData();
        }

        if (index == 0)
        {
            MenuControl.Instance.shopMenu.ShowShopTreasure(MenuControl.Instance.adventureMenu.shopCards0, GetName());
        }
        else if (index == 1)
        {
            MenuControl.Instance.shopMenu.ShowShopTreasure(MenuControl.Instance.adventureMenu.shopCards1, GetName());
        }
        else if (index == 2)
        {
            MenuControl.Instance.shopMenu.ShowShopTreasure(MenuControl.Instance.adventureMenu.shopCards2, GetName());
        }
    }
}
