/// <summary>
/// Deals damage equal to the owner's GetLevel result to the opponent or, with selfDamage, to the
/// owner; the value is passed on without a positive check.
/// </summary>
public class DamageEqualToPlayersLevel : Ability
{
	public DamageType damageType;
	public bool selfDamage;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		int amt = GetPlayer().GetLevel();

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
