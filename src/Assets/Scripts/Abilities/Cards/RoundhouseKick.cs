/*
 * Deals damageAmount to the opponent, plus bonusAmount when their mana is at or below zero;
 * otherwise it drains manaLoss mana first and deals only the base damage. E.g. 5 base and 3 bonus
 * deal 8 to an opponent with 0 mana.
 */
using UnityEngine;

public class RoundhouseKick : Ability
{
    public DamageType damageType;
    public int damageAmount;
    public int bonusAmount;
    public int manaLoss;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            int damage = damageAmount;
            if (GetPlayer().GetOpponent().currentMana <= 0)
            {
                damage += bonusAmount;
            }
            else
            {
                GetPlayer().GetOpponent().LoseMana(manaLoss);
            }
            GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, damage);
        }
    }
}
