/*
 * Random event that offers one configured card through the single-choice menu. The callback adds
 * the selected card to the hero's deck.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemAddCard : AdventureItemRandomEvent
{
    public Card card;
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        Action<Card> actionToPerform =
            delegate (Card selectedCard)
            {
                MenuControl.Instance.heroMenu.AddCardToDeck(selectedCard);
            };
        MenuControl.Instance.singleChoiceMenu.ShowGenericChoices(GetPrompt(), card, actionToPerform, true, true, true);
    }

    public string GetPrompt()
    {
        // prompts needs at least one entry to supply the fallback text.
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }

}
