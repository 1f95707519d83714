/*
 * Random event that offers one random card, chosen from the loot cards tagged as potion or
 * artifact, and adds it to the deck when chosen.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemFindArtifactOrPotion : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        List<Card> cardsToChoose = new List<Card>();
        List<Card> loot = MenuControl.Instance.heroMenu.FilterCardsWithTag(MenuControl.Instance.heroMenu.allCards, CardTag.Loot);
        // Potions are listed before artifacts in one combined list.
        cardsToChoose.AddRange(MenuControl.Instance.heroMenu.FilterCardsWithTag(loot, CardTag.Potion));
        cardsToChoose.AddRange(MenuControl.Instance.heroMenu.FilterCardsWithTag(loot, CardTag.Artifact));

        // The pick is uniform over the combined list, which must not be empty.
        int cardNum = UnityEngine.Random.Range(0, cardsToChoose.Count);
        Card card1 = cardsToChoose[cardNum];

        Action<Card> actionToPerform =
            delegate (Card selectedCard)
            {
                MenuControl.Instance.heroMenu.AddCardToDeck(selectedCard);
            };
        MenuControl.Instance.singleChoiceMenu.ShowGenericChoices(GetPrompt(), card1, actionToPerform, true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
