/// <summary>
/// Adds amount to initialMana on the battle menu's player, which is reached through MenuControl and
/// not through GetPlayer.
/// </summary>
public class LevelUpAddInitialMana : Ability
{
	public int amount;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		MenuControl.Instance.battleMenu.player.initialMana += amount;
	}
}
