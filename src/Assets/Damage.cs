/*
 * When its conditionals pass, this ability deals damageAmount of damageType to the resolved
 * player's opponent, naming the card, effect and skill as sources.
 */
using UnityEngine;

public class Damage : Ability
{
    public int damageAmount;
    public DamageType damageType;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, damageAmount);
        }
    }
}
