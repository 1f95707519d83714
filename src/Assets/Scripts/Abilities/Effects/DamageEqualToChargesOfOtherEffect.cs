/*
 * Deals damage to the opponent or, with selfDamage, to the owner. The amount is based on the
 * charges of another effect on the owner, the first one matching templateEffect.
 */
using UnityEngine;

public class DamageEqualToChargesOfOtherEffect : Ability
{
    public DamageType damageType;
    public bool selfDamage;
    public float multiplier = 1f;
    public int baseDamage;

    public Effect templateEffect;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            // Stays 0 when the owner has no such effect, so the damage falls back to baseDamage
            // alone.
            int charges = 0;
            if (GetPlayer().GetEffectsLikeTemplate(templateEffect).Count > 0)
            {
                charges = GetPlayer().GetEffectsLikeTemplate(templateEffect)[0].charges;
            }

            // E.g. 4 charges, multiplier 2 and baseDamage 1 give 9; a total of 0 or less deals
            // nothing.
            int damageAmount = Mathf.FloorToInt(charges * multiplier) + baseDamage;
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
