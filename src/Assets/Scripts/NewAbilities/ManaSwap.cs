/// <summary>
/// Turns all the owner's remaining actions into mana at multiplier mana each, then removes those
/// actions; 2 actions at 3 give 6 mana.
/// </summary>
public class ManaSwap : Ability
{
	public int multiplier;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		GetPlayer().GainMana(GetPlayer().currentActions * multiplier);
		GetPlayer().LoseActions(GetPlayer().currentActions);
	}
}
