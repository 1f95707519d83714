/*
 * Random event that offers the configured curse card together with a gold payment. Accepting adds
 * the selected card to the deck and grants the gold.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemGoldCurse : AdventureItemRandomEvent
{
    public Card curseCard;
    public int gold;
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        // With no owned cards, the item is removed from the adventure and no prompt is shown.
        if (MenuControl.Instance.battleMenu.player.allOwnedCards.Count < 1)
        {
            MenuControl.Instance.adventureMenu.RemoveItem();
            return;
        }

        Action<Card> actionToPerform =
            delegate (Card selectedCard)
            {
                MenuControl.Instance.heroMenu.AddCardToDeck(selectedCard);
                MenuControl.Instance.heroMenu.AddGold(gold);
            };
        // The prompt text receives the gold amount as its {0} argument.
        MenuControl.Instance.singleChoiceMenu.ShowGenericChoices(string.Format(GetPrompt(), gold), curseCard, actionToPerform, true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
