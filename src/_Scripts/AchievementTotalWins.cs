/*
 * Achievement asset that is met when the completion counts summed over every class entry reach
 * totalWins. For example, entries {2, 0, 3} total 5.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/TotalWins", order = 1)]
public class AchievementTotalWins : Achievement
{
    public int totalWins;
    public override bool EvaluateAchievementCompleted()
    {
        int numWins = 0;
        foreach (int num in MenuControl.Instance.progressMenu.classCompletions)
        {
            numWins += num;
        }
        return numWins >= totalWins;
    }
}
