/*
 * Shows the final-quest prompt with map icons filled from a shuffled copy of the current area's
 * adventure items; continuing just closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestMenu : BasicMenu
{
    public Text promptText;
    public List<Image> mapIcons = new List<Image>();

    public void RandomisedMapIcons(string prompt)
    {
        // An empty prompt uses the localized default message.
        promptText.text = prompt == "" ? MenuControl.Instance.GetLocalizedString("QuestPrompt", "The final quest awaits. Defeat the final boss to complete your adventure!") : prompt;

        // Shuffling a copy leaves AdventureMenu's own list in its original order.
        List<AdventureItem> items = new List<AdventureItem>(MenuControl.Instance.adventureMenu.adventureItems);
        items.Shuffle();
        for (int i = 0; i < mapIcons.Count; i++)
        {
            // Icons past the item count are hidden, and items past the icon count are not shown.
            mapIcons[i].gameObject.SetActive(i < items.Count);
            if (i < items.Count)
            {
                mapIcons[i].sprite = items[i].GetSprite();
                // Passing true finds the label even when it is inactive.
                mapIcons[i].GetComponentInChildren<Text>(true).text = items[i].GetName();
            }
        }
    }

    public void ContinueQuest()
    {
        HideMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
