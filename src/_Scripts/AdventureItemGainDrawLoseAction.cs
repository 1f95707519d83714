/*
 * Random event that, when accepted, grants one extra initial card draw and removes one initial
 * action. No card is shown with the prompt.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemGainDrawLoseAction : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        Action<Card> actionToPerform =
            delegate (Card selectedCard)
            {
                MenuControl.Instance.battleMenu.player.GainInitialCardDraws(1);
                MenuControl.Instance.battleMenu.player.LoseInitialActions(1);
            };
        // string.Format with no arguments still parses braces, so the prompt text must not contain
        // unmatched { or }.
        MenuControl.Instance.singleChoiceMenu.ShowGenericChoices(string.Format(GetPrompt()), null, actionToPerform, true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
