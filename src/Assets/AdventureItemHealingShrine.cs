/*
 * Shrine event whose single choice heals the battle player by their full maxHP, shown with a
 * prompt built from uniqueID and the first entry of prompts.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureItemHealingShrine : AdventureItem
{
    public List<string> prompts = new List<string>();

    public override void PerformItem(int index)
    {
        System.Action<Card> performHeal = delegate (Card selectedCard)
        {
            // The amount passed is the whole maxHP, not the missing health.
            MenuControl.Instance.battleMenu.player.HealHP(null, null, MenuControl.Instance.battleMenu.player.maxHP);
        };

        MenuControl.Instance.singleChoiceMenu.ShowGenericChoices(GetPrompt(), null, performHeal, false, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
