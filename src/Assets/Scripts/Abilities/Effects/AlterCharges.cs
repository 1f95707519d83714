/*
 * Changes the charges of the effect carrying this ability by chargesToChange. With
 * useGainAnEffectIfPositive set, a positive change and the effect still holding charges, the
 * change goes through GainAnEffect with the same template instead of being added directly.
 */
using UnityEngine;

public class AlterCharges : Ability
{
    public int chargesToChange;
    public bool useGainAnEffectIfPositive;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (useGainAnEffectIfPositive && chargesToChange > 0 && GetEffect().charges > 0)
            {
                GetPlayer().GainAnEffect(GetCard(), GetEffect(), GetEffect().templateEffect, chargesToChange, false);
            }
            else
            {
                GetEffect().charges += chargesToChange;
            }
        }
    }
}
