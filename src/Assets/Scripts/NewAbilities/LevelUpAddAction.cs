/// <summary>
/// Adds amount to initialActions on the battle menu's player, which is reached through MenuControl
/// and not through GetPlayer.
/// </summary>
public class LevelUpAddAction : Ability
{
	public int amount;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		MenuControl.Instance.battleMenu.player.initialActions += amount;
	}
}
