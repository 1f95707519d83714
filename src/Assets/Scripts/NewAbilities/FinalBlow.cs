/// <summary>
/// Hits the opponent for alternativeDamage when their HP fraction is below enemyHPThreshold, and
/// for damageAmount otherwise.
/// </summary>
public class FinalBlow : Ability
{
	public DamageType damageType;
	public int damageAmount;
	public float enemyHPThreshold;
	public int alternativeDamage;

	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		// The float cast avoids integer division: 30 of 100 HP gives 0.3, which is below a
		// threshold of 0.35 and selects alternativeDamage.
		if (GetPlayer().GetOpponent().currentHP / (float) GetPlayer().GetOpponent().maxHP < enemyHPThreshold)
		{
			GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, alternativeDamage);
		}
		else
		{
			GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, damageAmount);
		}
	}
}
