/// <summary>
/// Moves all of the opponent's current mana to the owner; the amount is read first, so both calls
/// use the same value.
/// </summary>
public class ManaDrain : Ability
{
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		int amount = GetPlayer().GetOpponent().currentMana;
		GetPlayer().GainMana(amount);
		GetPlayer().GetOpponent().LoseMana(amount);
	}
}
