/*
 * Achievement asset that is met only when the current area is complete with areasVisited at
 * exactly 4 and the enemy holds more non-beneficial effects than a configured limit.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/EnemyNegativeEffects", order = 1)]
public class AchievementEnemyNegativeEffects : Achievement
{
    /// <summary>
    /// This is a strict lower bound. With 2, the enemy needs at least 3 negative effects.
    /// </summary>
    public int numberOfEffectsToBeOver;

    public override bool EvaluateAchievementCompleted()
    {
        // In any other state the method returns false without reading the enemy.
        if (MenuControl.Instance.areaMenu.currentAreaComplete == true
            && MenuControl.Instance.areaMenu.areasVisited == 4)
        {
            int negativeCount = 0;
            foreach (Effect thisEffect in MenuControl.Instance.battleMenu.enemyPlayer.currentEffects)
            {
                if (thisEffect.isBeneficial == false)
                {
                    negativeCount++;
                }
            }
            return negativeCount > numberOfEffectsToBeOver;
        }
        return false;
    }
}
