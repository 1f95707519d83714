/*
 * Grants mana from the mana cost of the last card in the owner's discard list, times multiplier
 * and floored, plus baseAmount.
 */
using UnityEngine;

public class GainManaBasedOnMultipleOfLastDiscard : Ability
{
	public float multiplier = 1;
	public int baseAmount;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		int originalAmount = 0;

		// An empty pile counts as cost 0, leaving only baseAmount; a cost-3 card at multiplier 1.5
		// with base 1 gives floor(4.5)+1 = 5.
		if (GetPlayer().cardsInDiscard.Count > 0)
		{
			originalAmount = GetPlayer().cardsInDiscard[GetPlayer().cardsInDiscard.Count-1].GetManaCost();
		}
			
		int amt = Mathf.FloorToInt(originalAmount * multiplier) + baseAmount;
		
		if (amt > 0)
		{
			GetPlayer().GainMana(amt);
		}
	}
}
