/// <summary>
/// Heals the owner, or the opponent with healEnemy, by the hand size of the owner (yourHandCards)
/// or of the opponent. An empty hand still calls HealHP with 0.
/// </summary>
public class HealBasedOnHandCards : Ability
{
	public bool healEnemy;
	public bool yourHandCards;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		int amount = 0;
		if (yourHandCards)
		{
			amount = GetPlayer().cardsInHand.Count;
		}
		else
		{
			amount = GetPlayer().GetOpponent().cardsInHand.Count;
		}
		
		if (healEnemy)
		{
			GetPlayer().GetOpponent().HealHP(GetCard(), null, amount);
		}
		else
		{
			GetPlayer().HealHP(GetCard(), null, amount);
		}
	}
}
