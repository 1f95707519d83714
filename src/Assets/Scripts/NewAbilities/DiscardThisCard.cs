/// <summary>
/// Discards the card that owns this ability once its conditionals pass.
/// </summary>
public class DiscardThisCard : Ability
{
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		GetCard().DiscardThisCard();
	}
}
