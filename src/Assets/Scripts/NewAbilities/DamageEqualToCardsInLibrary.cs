/*
 * Deals damage scaled by how many cards in one player's library carry tagToMatch. Each matching
 * card adds multiplier, and the floored total goes to the opponent, or to the owner when
 * selfDamage is set.
 */
using UnityEngine;

public class DamageEqualToCardsInLibrary : Ability
{
	public DamageType damageType;
	public bool selfDamage;
	public bool cardsInEnemyLibrary;
	public float multiplier = 1;
	public CardTag tagToMatch = CardTag.Any;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		float amt = 0;
		if (cardsInEnemyLibrary)
		{
			foreach (Card card in GetPlayer().GetOpponent().cardsInLibrary)
			{
				// tagToMatch defaults to Any, which counts every card in the chosen library.
				if (card.tags.Contains(tagToMatch) || tagToMatch == CardTag.Any)
				{
					amt += multiplier;
				}
			}
		}
		else
		{
			foreach (Card card in GetPlayer().cardsInLibrary)
			{
				if (card.tags.Contains(tagToMatch) || tagToMatch == CardTag.Any)
				{
					amt += multiplier;
				}
			}
		}
		
		// With multiplier 0.5 and three matches, amt is 1.5 and FloorToInt deals 1; a total of 0.5
		// passes this check but floors to 0.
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
