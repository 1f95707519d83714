/// <summary>
/// Exhausts the card that owns this ability once its conditionals pass.
/// </summary>
public class Exhaust : Ability
{
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		GetCard().ExhaustThisCard();
	}
}
