/// <summary>
/// Heals the owner, or the opponent with healEnemy, by the total size of the selected discard
/// piles. Each flag adds one pile, and with neither flag set HealHP is called with 0.
/// </summary>
public class HealBasedOnDiscardCards : Ability
{
	public bool healEnemy;
	public bool yourDiscardCards;
	public bool enemyDiscardCards;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;

		int amount = 0;
		if (yourDiscardCards) amount += GetPlayer().cardsInDiscard.Count;
		if (enemyDiscardCards) amount += GetPlayer().GetOpponent().cardsInDiscard.Count;
		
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
