/*
 * Achievement asset that is met when the current area is complete, areasVisited is exactly 4 and
 * the hero's current level is strictly below the configured level.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/LessThanLevel", order = 1)]
public class AchievementLessThanLevel : Achievement
{
    public int level;

    public override bool EvaluateAchievementCompleted()
    {
        return MenuControl.Instance.areaMenu.currentAreaComplete == true
            && MenuControl.Instance.areaMenu.areasVisited == 4
            && MenuControl.Instance.heroMenu.currentLevel < level;
    }
}
