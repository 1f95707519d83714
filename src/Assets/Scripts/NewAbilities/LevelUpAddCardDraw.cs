/// <summary>
/// Adds amount to initialCardsDrawnPerTurn on the battle menu's player, which is reached through
/// MenuControl and not through GetPlayer.
/// </summary>
public class LevelUpAddCardDraw : Ability
{
	public int amount;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		MenuControl.Instance.battleMenu.player.initialCardsDrawnPerTurn += amount;
	}
}
