/*
 * Draws extraDrawAmount cards plus the charges on the owner's first effect matching
 * effectWithChargesTemplate, for the owner or, with enemyDraws, for the opponent.
 */
using UnityEngine;

public class DrawBasedOnChargesOfEffectTemplate : Ability
{
	public int extraDrawAmount;
	public bool enemyDraws;
	public Effect effectWithChargesTemplate;

	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		int amount = extraDrawAmount;
		if (GetPlayer().GetEffectsLikeTemplate(effectWithChargesTemplate).Count > 0)
		{
			// Only the first match counts. A matching effect with 3 charges plus extraDrawAmount 1
			// draws 4, while zero or negative charges add nothing.
			Effect effect = GetPlayer().GetEffectsLikeTemplate(effectWithChargesTemplate)[0];
			if (effect != null)
			{
				if (effect.charges > 0)
				{
					amount += effect.charges;
				}
			}
		}

		if (amount > 0)
		{
			if (enemyDraws)
			{
				for (int i = 0; i < amount; i++)
				{
					GetPlayer().GetOpponent().DrawACard();
				}
			}
			else
			{
				for (int i = 0; i < amount; i++)
				{
					GetPlayer().DrawACard();
				}
			}
		}	
	}
}
