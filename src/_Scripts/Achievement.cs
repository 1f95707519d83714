/*
 * ScriptableObject base for achievements: subclasses decide completion, and the name and
 * description are localized by uniqueID plus a suffix, with the first list entry as the default.
 * Unlike the hero data, literal backslash-n in descriptions is kept as it is.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Achievement : ScriptableObject
{
    public string uniqueID;
    public List<string> achievementNames = new List<string>();
    public List<string> descriptions = new List<string>();

    public abstract bool EvaluateAchievementCompleted();

    public string GetName()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AchievementName", achievementNames[0]);
    }

    public string GetDescription()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AchievementDescription", descriptions[0]);
    }
}
