/*
 * Shows lifetime records and completion counts for each hero option. The counters are public
 * fields filled elsewhere; ShowMenu formats them afresh each time it opens, taking achievement
 * totals from AchievementsMenu and option names from HeroMenu. Its buttons open the
 * special-edition cards and the achievements list.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class ProgressMenu : BasicMenu
{
    public int actionsPlayed;
    public int potionsConsumed;
    public int spellsCast;
    public int highestDamageDealt;
    public int highestGoldRemaining;
    public float highestDifficultyModifier;
    public int leastTurnsUsed;
    /// <summary>
    /// Parallel to HeroMenu's heroClasses, heroRaces and heroPaths by index; each list must be at
    /// least as long as its hero list for ShowMenu to run.
    /// </summary>
    public List<int> classCompletions = new List<int>();
    public List<int> raceCompletions = new List<int>();
    public List<int> pathCompletions = new List<int>();
    /// <summary>
    /// Only its Count is shown, as the daily challenge streak.
    /// </summary>
    public List<int> dailyChallengeCompletions = new List<int>();

    public Text recordsText;
    public Text completionsText;

    public override void ShowMenu()
    {
        base.ShowMenu();

        MenuControl menuControl = MenuControl.Instance;
        string records = menuControl.GetLocalizedString("Best Gold Kept") + ": " + highestGoldRemaining;
        records += "\n" + menuControl.GetLocalizedString("Best Damage Dealt") + ": " + highestDamageDealt;
        // F2 shows two decimals, so 1.5 displays as 1.50.
        records += "\n" + menuControl.GetLocalizedString("Highest Difficulty", "Highest Difficulty") + ": " + highestDifficultyModifier.ToString("F2");
        records += "\n" + menuControl.GetLocalizedString("Fewest Turns", "Fewest Turns") + ": " + leastTurnsUsed;
        records += "\n" + menuControl.GetLocalizedString("Daily Challenge Streak", "Daily Challenge Streak") + ": " + dailyChallengeCompletions.Count;
        records += "\n" + menuControl.GetLocalizedString("Spells Cast", "Spells Cast") + ": " + spellsCast;
        records += "\n" + menuControl.GetLocalizedString("Potions Consumed", "Potions Consumed") + ": " + potionsConsumed;
        records += "\n" + menuControl.GetLocalizedString("Actions Played", "Actions Played") + ": " + actionsPlayed;
        // Shown as earned over total, for example 4/20.
        records += "\n" + menuControl.GetLocalizedString("Achievements Earned", "Achievements Earned") + ": " + menuControl.achievementsMenu.earnedAchievements.Count + "/" + menuControl.achievementsMenu.achievements.Count;
        recordsText.text = records;

        HeroMenu heroMenu = menuControl.heroMenu;
        string completions = menuControl.GetLocalizedString("Completions", "Completions") + ":";
        for (int i = 0; i < heroMenu.heroClasses.Count; i++)
        {
            completions += "\n" + heroMenu.heroClasses[i].GetName() + ": " + classCompletions[i];
        }
        for (int i = 0; i < heroMenu.heroRaces.Count; i++)
        {
            completions += "\n" + heroMenu.heroRaces[i].GetName() + ": " + raceCompletions[i];
        }
        for (int i = 0; i < heroMenu.heroPaths.Count; i++)
        {
            completions += "\n" + heroMenu.heroPaths[i].GetName() + ": " + pathCompletions[i];
        }
        completionsText.text = completions;
    }

    public void ShowSpecialEditionCards()
    {
        MenuControl.Instance.blackBorderCardsMenu.ShowMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }

    public void ShowAchievements()
    {
        MenuControl.Instance.achievementsMenu.ShowMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
