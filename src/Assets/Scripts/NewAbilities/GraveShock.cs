/// <summary>
/// Deals Necrotic damage to the opponent equal to the combined size of both players' discard piles;
/// the call is skipped when both piles are empty.
/// </summary>
public class GraveShock : Ability
{
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		int totalDiscards = GetPlayer().cardsInDiscard.Count + GetPlayer().GetOpponent().cardsInDiscard.Count;

		if (totalDiscards > 0)
		{
			GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), DamageType.Necrotic, totalDiscards);
		}
	}
}
