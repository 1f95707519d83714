/*
 * Random event that, when accepted, calls LoseMaxHp with 0.25 and grants one extra initial action.
 * No card is shown with the prompt.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class AdventureItemGainActionLoseLife : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        Action<Card> actionToPerform =
            delegate (Card selectedCard)
            {
                MenuControl.Instance.battleMenu.player.LoseMaxHp(.25f);
                MenuControl.Instance.battleMenu.player.GainInitialActions(1);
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
