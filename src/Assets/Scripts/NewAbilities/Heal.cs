/// <summary>
/// Heals healAmount on the owner, or on the opponent with healEnemy, crediting this card and
/// passing null as the effect.
/// </summary>
public class Heal : Ability
{
	public int healAmount;
	public bool healEnemy;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		if (healEnemy)
		{
			GetPlayer().GetOpponent().HealHP(GetCard(), null, healAmount);
		}
		else
		{
			GetPlayer().HealHP(GetCard(), null, healAmount);
		}
	}
}
