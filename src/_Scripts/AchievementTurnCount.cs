/*
 * Achievement asset that is met when the current area is complete with areasVisited at exactly 4
 * and the battle's current round does not exceed turnCount.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/TurnCount", order = 1)]
public class AchievementTurnCount : Achievement
{
    public int turnCount = 1;

    public override bool EvaluateAchievementCompleted()
    {
        return MenuControl.Instance.areaMenu.currentAreaComplete == true
            && MenuControl.Instance.areaMenu.areasVisited == 4
            && !(turnCount < MenuControl.Instance.battleMenu.currentRound);
    }
}
