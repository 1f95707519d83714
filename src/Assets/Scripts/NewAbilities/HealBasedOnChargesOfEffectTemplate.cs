/// <summary>
/// Heals extraHealAmount plus the charges on the owner's first effect matching
/// effectWithChargesTemplate, on the owner or, with healEnemy, on the opponent.
/// </summary>
public class HealBasedOnChargesOfEffectTemplate : Ability
{
	public int extraHealAmount;
	public bool healEnemy;
	public Effect effectWithChargesTemplate;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		int amount = extraHealAmount;
		if (GetPlayer().GetEffectsLikeTemplate(effectWithChargesTemplate).Count > 0)
		{
			// Charges are always read from the owner's effects, even when healing the opponent;
			// zero or negative charges add nothing, and a total of 0 skips the heal.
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
			if (healEnemy)
			{
				GetPlayer().GetOpponent().HealHP(GetCard(), null, amount);
			}
			else
			{
				GetPlayer().HealHP(GetCard(), null, amount);
			}
		}
	}
}
