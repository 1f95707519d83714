/*
 * Tracks which achievements the player has earned and shows them as a checklist. CheckAchievements
 * evaluates only the entries not yet earned, moves each newly completed one into
 * earnedAchievements, reports it through Unity's Social API at 100 percent and gathers the names
 * into one notification. ShowMenu then marks earned entries with "[x]" and the rest with "[ ]".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsMenu : BasicMenu
{
    public List<Achievement> achievements = new List<Achievement>();
    public List<Achievement> earnedAchievements = new List<Achievement>();
    public Text achievementsText;

    public override void ShowMenu()
    {
        base.ShowMenu();

        string text = "";
        foreach (Achievement achievement in achievements)
        {
            text += (earnedAchievements.Contains(achievement) ? "[x] " : "[ ] ") + achievement.GetName() + " - " + achievement.GetDescription() + "\n";
        }
        achievementsText.text = text;
    }

    public void CheckAchievements()
    {
        string earnedNames = "";
        foreach (Achievement achievement in achievements)
        {
            // Skipping entries already in earnedAchievements means an achievement is reported and
            // announced at most once, even if its condition stays true.
            if (!earnedAchievements.Contains(achievement) && achievement.EvaluateAchievementCompleted())
            {
                earnedAchievements.Add(achievement);
                Social.ReportProgress(achievement.uniqueID, 100.0, (bool success) => { });
                earnedNames += "\n" + achievement.GetName();
            }
        }

        // Nothing is shown when this pass earned nothing new; otherwise each new name sits on its
        // own line under the localized heading.
        if (earnedNames != "")
        {
            MenuControl.Instance.notificationMenu.ShowNotification(MenuControl.Instance.GetLocalizedString("AchievementsEarned", "Achievements earned:") + earnedNames, null);
        }
    }
}
