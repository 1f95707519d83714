/*
 * Counts Minion-tagged cards in both players' libraries, adding multiplier per card, and deals the
 * floored total to the opponent, or to the owner with selfDamage.
 */
using UnityEngine;

public class DamageEqualToMinionsInAllDecks : Ability
{
	public DamageType damageType;
	public bool selfDamage;
	/// <summary>
	/// Unlike similar abilities, multiplier has no default here, so left at 0 the total stays 0 and
	/// no damage is dealt.
	/// </summary>
	public float multiplier;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		CardTag tagToMatch = CardTag.Minion;
		float amt = 0;
		foreach (Card card in GetPlayer().GetOpponent().cardsInLibrary)
		{
			if (card.tags.Contains(tagToMatch) || tagToMatch == CardTag.Any)
			{
				amt += multiplier;
			}
		}	
		foreach (Card card in GetPlayer().cardsInLibrary)
		{
			if (card.tags.Contains(tagToMatch) || tagToMatch == CardTag.Any)
			{
				amt += multiplier;
			}
		}
		// E.g. 2 minions in one library and 3 in the other at multiplier 1.5 give 7.5, floored to
		// 7.
		if (amt > 0)
		{
			if (selfDamage)
			{
				GetPlayer().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, Mathf.FloorToInt(amt));
			}
			else
			{
				GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, Mathf.FloorToInt(amt));
			}
		}	
	}
}
