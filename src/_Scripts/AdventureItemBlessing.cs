/*
 * Random event that picks one effect at random from blessings and, through the effects choice
 * menu, grants it to the player with zero charges.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemBlessing : AdventureItemRandomEvent
{
    public List<Effect> blessings = new List<Effect>();
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        // With int bounds, Range excludes the maximum, so i runs from 0 to Count-1. blessings must
        // not be empty.
        int i = UnityEngine.Random.Range(0, blessings.Count);
        Effect blessing = blessings[i];
        Action<Effect> actionToPerform =
            delegate (Effect effect)
            {
                MenuControl.Instance.battleMenu.player.GainAnEffect(null, null, effect, 0, false);
            };
        MenuControl.Instance.singleEffectsMenu.ShowGenericChoices(GetPrompt(), blessing, actionToPerform);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
