/*
 * Random event that offers either a gold-and-XP reward or a full heal. The rewards are rolled once
 * when the prompt opens, so the label shows the same amounts that are granted.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemFullHealOrGoldXP : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();
    public List<string> option1Prompt = new List<string>();
    public List<string> option2Prompt = new List<string>();

    public override void PerformItem(int index)
    {
        // The int Range excludes the upper bound, so gold is 5 to 9 and XP is 30 to 60.
        int goldGain = UnityEngine.Random.Range(5, 10);
        int xpGain = UnityEngine.Random.Range(30, 61);

        Action<Card> goldXPActionToPerform =
            delegate (Card selectedCard)
            {
                MenuControl.Instance.heroMenu.AddXP(xpGain);
                MenuControl.Instance.heroMenu.AddGold(goldGain);
            };

        Action<Card> healActionToPerform =
            delegate (Card selectedCard)
            {
                // Heals by the player's full maxHP amount.
                MenuControl.Instance.battleMenu.player.HealHP(null, null, MenuControl.Instance.battleMenu.player.maxHP);
            };

        MenuControl.Instance.singleChoiceMenu.ShowCustomChoices(GetPrompt(), null,
            goldXPActionToPerform, healActionToPerform,
            string.Format(MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt1", option1Prompt[0]), goldGain, xpGain),
            MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt2", option2Prompt[0]), true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
