/*
 * Pays out a won encounter, then waits for the player to continue. BattleCompleted reads the
 * current adventure item as an encounter and adds its XP and level-based gold to the hero. For a
 * boss it also marks the area complete and may grant one special-border card. ContinueAdventure
 * hides this menu and the battle menu, removes the encounter and returns to the adventure map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VictoryMenu : BasicMenu
{
    public Text summaryText;

    public void BattleCompleted()
    {
        //the battle shows under this menu: its turn must not go on (a skill can win while end turn is enabled)
        MenuControl.Instance.battleMenu.endTurnButton.interactable = false;

        AdventureItemEncounter encounter = (AdventureItemEncounter)MenuControl.Instance.adventureMenu.GetCurrentAdventureItem();
        // Gold scales with encounter level: a level 3 encounter gives 3 * 5 = 15.
        int gold = encounter.level * 5;

        MenuControl.Instance.heroMenu.AddXP(encounter.xp);
        MenuControl.Instance.heroMenu.AddGold(gold);

        summaryText.text = "+" + encounter.xp + " XP\n+" + gold + " " + MenuControl.Instance.GetLocalizedString("Gold", "Gold");

        if (encounter.isBoss)
        {
            MenuControl.Instance.areaMenu.currentAreaComplete = true;

            // Candidates are the hero's cards that do not yet have a special border; when every
            // card has one, nothing is granted.
            List<Card> cards = new List<Card>();
            foreach (Card card in MenuControl.Instance.heroMenu.allCards)
            {
                if (!MenuControl.Instance.specialBorderCards.Contains(card))
                {
                    cards.Add(card);
                }
            }
            if (cards.Count > 0)
            {
                // The integer Range excludes its upper bound, so the index stays within
                // 0..Count-1.
                Card specialCard = cards[Random.Range(0, cards.Count)];
                MenuControl.Instance.specialBorderCards.Add(specialCard);
                summaryText.text += "\n" + MenuControl.Instance.GetLocalizedString("Special edition card earned", "Special edition card earned") + ": " + specialCard.GetCardName();
            }
        }

        ShowMenu();
    }

    public void ContinueAdventure()
    {
        HideMenu();
        MenuControl.Instance.battleMenu.HideMenu();
        MenuControl.Instance.adventureMenu.RemoveItem();
        MenuControl.Instance.adventureMenu.ShowMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
