/// <summary>
/// Deals the owner's missing HP (maxHP minus currentHP) times multiplier, floored, to the opponent
/// or, with selfDamage, to the owner.
/// </summary>
public class DamageEqualToMissingMaxHP : Ability
{
	public DamageType damageType;
	public bool selfDamage;
	public float multiplier;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		int amt = UnityEngine.Mathf.FloorToInt((GetPlayer().maxHP - GetPlayer().currentHP) * multiplier);

		// There is no positive check, so at full HP the damage call is made with 0.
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
