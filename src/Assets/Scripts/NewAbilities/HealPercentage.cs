/*
 * Heals a fraction of the target's own maxHP, floored; the target is the owner, or the opponent
 * with healEnemy.
 */
using UnityEngine;

public class HealPercentage : Ability
{
	public float healPercentage;
	public bool healEnemy;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		if (healEnemy)
		{
			// healPercentage is used as a fraction, not a percent: 0.25 of 50 maxHP heals
			// floor(12.5) = 12.
			int amount = Mathf.FloorToInt(GetPlayer().GetOpponent().maxHP * healPercentage);
			GetPlayer().GetOpponent().HealHP(GetCard(), null, amount);
		}
		else
		{
			int amount = Mathf.FloorToInt(GetPlayer().maxHP * healPercentage);
			GetPlayer().HealHP(GetCard(), null, amount);
		}
	}
}
