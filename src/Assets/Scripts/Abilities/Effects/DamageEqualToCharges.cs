/*
 * Deals damage equal to this effect's charges times multiplier, rounded down, to the opponent or,
 * with selfDamage, to the owner. E.g. 7 charges at 1.5 give 10 damage, and 0 or less deals none.
 */
using UnityEngine;

public class DamageEqualToCharges : Ability
{
    public DamageType damageType;
    public bool selfDamage;
    public float multiplier = 1f;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            int damageAmount = Mathf.FloorToInt(GetEffect().charges * multiplier);
            if (damageAmount > 0)
            {
                if (selfDamage)
                {
                    GetPlayer().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, damageAmount);
                }
                else
                {
                    GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, damageAmount);
                }
            }
        }
    }
}
