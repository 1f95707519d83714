/// <summary>
/// Gives the owner mana equal to hand size times multiplier, floored; 5 cards at 0.5 give 2, and a
/// result of 0 grants nothing.
/// </summary>
public class GainManaBasedOnCardsInHand : Ability
{
	public float multiplier = 1;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		int amt = UnityEngine.Mathf.FloorToInt(GetPlayer().cardsInHand.Count * multiplier);
		if (amt > 0)
		{
			GetPlayer().GainMana(amt);
		}
	}
}
