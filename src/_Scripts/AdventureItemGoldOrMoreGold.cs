/*
 * Random event that offers either a sum of gold or double that sum at a life cost. Both the gold
 * and the life cost scale with areasVisited.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemGoldOrMoreGold : AdventureItemRandomEvent
{
    public List<string> prompts = new List<string>();
    public List<string> option1Prompt = new List<string>();
    public List<string> option2Prompt = new List<string>();

    public override void PerformItem(int index)
    {
        // Range(10, 16) yields 10 to 15 per area. With 3 areas visited and a roll of 12, the
        // choices are 36 gold, or 72 gold for 18 life.
        int price = MenuControl.Instance.areaMenu.areasVisited * UnityEngine.Random.Range(10, 16);
        int lifeLost = MenuControl.Instance.areaMenu.areasVisited * 6;

        Action<Card> moreGoldActionToPerform =
            delegate (Card selectedCard)
            {
                // currentHP is assigned directly and floored at 1, so this choice leaves the
                // player alive.
                MenuControl.Instance.battleMenu.player.currentHP = Mathf.Max(1, MenuControl.Instance.battleMenu.player.currentHP - lifeLost);
                MenuControl.Instance.heroMenu.AddGold(price * 2);
            };

        Action<Card> goldActionToPerform =
            delegate (Card selectedCard)
            {
                MenuControl.Instance.heroMenu.AddGold(price);
            };

        // The risky option is the first button, labelled from Prompt2 with double gold as {0} and
        // life lost as {1}. The plain option uses Prompt1 with the gold as {0}.
        MenuControl.Instance.singleChoiceMenu.ShowCustomChoices(GetPrompt(), null,
            moreGoldActionToPerform, goldActionToPerform,
            string.Format(MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt2", option2Prompt[0]), price * 2, lifeLost),
            string.Format(MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt1", option1Prompt[0]), price), true, true, true);
    }

    public string GetPrompt()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", prompts[0]);
    }
}
