/*
 * Heals the owner, or the opponent when healEnemy is set, by this effect's charges plus
 * extraHealAmount. E.g. 3 charges and 2 extra heal 5, and a total of 0 or less heals nothing.
 */
using UnityEngine;

public class HealBasedOnChargesOnThisEffect : Ability
{
    public int extraHealAmount;
    public bool healEnemy;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            int healAmount = extraHealAmount + GetEffect().charges;
            if (healAmount > 0)
            {
                if (healEnemy)
                {
                    GetPlayer().GetOpponent().HealHP(GetCard(), null, healAmount);
                }
                else
                {
                    GetPlayer().HealHP(GetCard(), null, healAmount);
                }
            }
        }
    }
}
