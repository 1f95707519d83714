/// <summary>
/// Raises maxHP and currentHP of the battle menu's player by the same amount, so the gap between
/// them stays unchanged.
/// </summary>
public class LevelUpAddMaxLife : Ability
{
	public int amount;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		MenuControl.Instance.battleMenu.player.maxHP += amount;
		MenuControl.Instance.battleMenu.player.currentHP += amount;
	}
}
