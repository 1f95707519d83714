/*
 * Grants the owner mana equal to the charges on its first effect matching
 * effectWithChargesTemplate, times multiplier and floored, plus baseAmount.
 */
using UnityEngine;

public class GainManaBasedOnChargesOfEffectTemplate : Ability
{
	public float multiplier = 1;
	public Effect effectWithChargesTemplate;
	public int baseAmount;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		int originalAmount = 0;

		if (GetPlayer().GetEffectsLikeTemplate(effectWithChargesTemplate).Count > 0)
		{
			Effect effect = GetPlayer().GetEffectsLikeTemplate(effectWithChargesTemplate)[0];
			if (effect != null)
			{
				// With a positive baseAmount, charges are taken even when not positive: -1
				// charges, multiplier 1 and baseAmount 3 give 2. Otherwise 3 charges, multiplier 2
				// and base 1 give 7.
				if (effect.charges > 0 || baseAmount > 0)
				{
					originalAmount = effect.charges;
				}
			}
		}

		int amt = Mathf.FloorToInt(originalAmount * multiplier) + baseAmount;
			
		if (amt > 0)
		{
			GetPlayer().GainMana(amt);
		}
	}
}
