/*
 * Achievement asset that, with the current area complete and areasVisited at exactly 4, checks the
 * player's current life, current mana or both against one threshold. The over flag decides whether
 * the value must be strictly above or strictly below that threshold.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Achievement", menuName = "Game Data/Achievement/PlayerStats", order = 1)]
public class AchievementPlayerStats : Achievement
{
    public bool currentLife;
    public bool currentMana;
    /// <summary>
    /// True demands values strictly greater than amount, and false demands values strictly smaller.
    /// Equality fails either way, so amount 10 with exactly 10 HP never qualifies.
    /// </summary>
    public bool over;
    public int amount;

    public override bool EvaluateAchievementCompleted()
    {
        if (MenuControl.Instance.areaMenu.currentAreaComplete == true
            && MenuControl.Instance.areaMenu.areasVisited == 4)
        {
            // When both stat flags are set, each stat must pass. With neither set, the method
            // returns true once the area condition holds.
            if(currentLife == true)
            {
                if(over == true
                    && MenuControl.Instance.battleMenu.player.currentHP <= amount)
                {
                    return false;
                }

                if (over == false
                    && MenuControl.Instance.battleMenu.player.currentHP >= amount)
                {
                    return false;
                }
            }

            if (currentMana == true)
            {
                if (over == true
                    && MenuControl.Instance.battleMenu.player.currentMana <= amount)
                {
                    return false;
                }

                if (over == false
                    && MenuControl.Instance.battleMenu.player.currentMana >= amount)
                {
                    return false;
                }
            }

            return true;
        }
        return false;
    }
}
