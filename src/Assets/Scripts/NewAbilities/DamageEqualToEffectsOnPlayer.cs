/*
 * Damages the opponent, or the owner with selfDamage, by the effect count on the owner (or on the
 * opponent with countCpponentEffects) times multiplier, floored.
 */
using UnityEngine;

public class DamageEqualToEffectsOnPlayer : Ability
{
	public DamageType damageType;
	public bool selfDamage;
	public bool countCpponentEffects;
	public float multiplier = 1;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		// The owner's count is always computed and then replaced when the flag is set; e.g. 5
		// effects at multiplier 0.5 floor to 2.
		int amt = Mathf.FloorToInt(GetPlayer().currentEffects.Count * multiplier);
		if (countCpponentEffects) amt = Mathf.FloorToInt(GetPlayer().GetOpponent().currentEffects.Count * multiplier);
			
		if (amt > 0)
		{
			if (selfDamage)
			{
				GetPlayer().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, amt);
			}
			else
			{
				GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, amt);
			}			
		}
	}
}
