/*
 * Random event that presents an ambush with two choices. Both choices start a battle unless the
 * player holds an effect made from keenVisionTemplate, in which case the second choice skips the
 * item instead. Starting a battle replaces this item in the adventure list with a random encounter
 * for the hero's level, saves the data, and then runs that encounter.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemAmbush : AdventureItemRandomEvent
{
    public List<string> mainPrompts;
    public List<string> battlePrompts;
    public List<string> escapePrompts;
    public Effect keenVisionTemplate;

    public override void PerformItem(int index)
    {
        // This is checked once, when the prompt is built. The flee callback captures the value, so
        // effects gained later do not change it.
        bool hasKeenVision = false;
        foreach (Effect effect in MenuControl.Instance.battleMenu.player.currentEffects)
        {
            if(effect.templateEffect == keenVisionTemplate)
            {
                hasKeenVision = true;
                break;
            }
        }

        Action<Card> takeTheExitsActionToPerform =
            delegate (Card selectedCard)
            {
                StartBattle(index);
            };

        Action<Card> fleeActionToPerform =
            delegate (Card selectedCard)
            {
                if(hasKeenVision == true)
                {
                    MenuControl.Instance.adventureMenu.SkipCurrentItem();
                }
                else
                {
                    StartBattle(index);
                }
            };

        // With keen vision, the second button shows the escape text. Otherwise both buttons show
        // the same battle text.
        MenuControl.Instance.singleChoiceMenu.ShowCustomChoices(MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt0", mainPrompts[0]).Replace("\\n", "\n"), null,
            takeTheExitsActionToPerform, fleeActionToPerform,
            MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt1", battlePrompts[0]),
            hasKeenVision == true ? MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt2", escapePrompts[0]) : MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemPrompt1", battlePrompts[0]), false, false, false);
    }

    void StartBattle(int index)
    {
        // Removing and then inserting at the same index keeps the list length unchanged and puts
        // the encounter where this item was before saving.
        MenuControl.Instance.adventureMenu.adventureItems.RemoveAt(index);
        // This requires at least one encounter for the hero's current level, because an int Range
        // over an empty list leaves no valid index.
        AdventureItemEncounter encounter = MenuControl.Instance.adventureMenu.GetEncountersByLevel(MenuControl.Instance.heroMenu.currentLevel) [UnityEngine.Random.Range(0, MenuControl.Instance.adventureMenu.GetEncountersByLevel(MenuControl.Instance.heroMenu.currentLevel).Count)];
        MenuControl.Instance.adventureMenu.adventureItems.Insert(index, encounter);
        MenuControl.Instance.dataControl.SaveData();
        encounter.PerformItem(index);
    }
}
