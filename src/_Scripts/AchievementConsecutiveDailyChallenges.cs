/*
 * Achievement asset that counts as completed once the number of stored daily challenge completions
 * reaches the configured threshold.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Achievement", menuName = "Game Data/Achievement/ConsecutiveDailyChallenges", order = 1)]
public class AchievementConsecutiveDailyChallenges : Achievement
{
    public int consecutiveWins;

    public override bool EvaluateAchievementCompleted()
    {
        return MenuControl.Instance.progressMenu.dailyChallengeCompletions.Count >= consecutiveWins;
    }
}
