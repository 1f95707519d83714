/*
 * Random event that offers a choice of two rewards: 30 to 50 experience, or healing of 10 per area
 * visited. Both amounts are fixed before the menu opens, so each prompt shows the number its
 * option will apply.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdventureItemHealingOrXP : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();
    public List<string> option1Prompt = new List<string>();
    public List<string> option2Prompt = new List<string>();

    public override void PerformItem(int index)
    {
        // The int overload of Random.Range excludes the upper bound, so the result is 30 to 50
        // inclusive.
        int xpGain = Random.Range(30, 51);
        // Example: after 3 areas visited, the heal is 30.
        int lifeGain = 10 * MenuControl.Instance.areaMenu.areasVisited;

        System.Action<Card> performOption1 = delegate (Card selectedCard)
        {
            MenuControl.Instance.heroMenu.AddXP(xpGain);
        };

        System.Action<Card> performOption2 = delegate (Card selectedCard)
        {
            MenuControl.Instance.battleMenu.player.HealHP(null, null, lifeGain);
        };

        // Each option text is a format string whose {0} receives the amount. The first entry of
        // each list is passed as default text, so every list needs at least one entry.
        MenuControl.Instance.singleChoiceMenu.ShowCustomChoices(GetPrompt(), null, performOption1, performOption2, 
            string.Format(MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt1", option1Prompt[0]), xpGain),
            string.Format(MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt2", option2Prompt[0]), lifeGain), 
            true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
