/*
 * Damages the opponent for holding spells of the same colour. For every ordered pair of distinct
 * Spell cards in the opponent's hand, each colour the two cards share adds multiplier. The floored
 * total is then dealt to the opponent. Colours come from a fixed set of six tags picked out by
 * filterForColor.
 */
using System.Collections.Generic;

public class DamageRebalance : Ability
{
	public DamageType damageType;
	public float multiplier = 1;

	/// <summary>
	/// Keeps only a card's colour tags, in a fixed order, so the pair loop compares colours and
	/// ignores every other tag.
	/// </summary>
	List<CardTag> filterForColor (List<CardTag> cardTags)
	{
		List<CardTag> retVal = new List<CardTag>();
		if (cardTags.Contains(CardTag.Grey))
		{
			retVal.Add(CardTag.Grey);
		}
		if (cardTags.Contains(CardTag.Red))
		{
			retVal.Add(CardTag.Red);
		}
		if (cardTags.Contains(CardTag.Green))
		{
			retVal.Add(CardTag.Green);
		}
		if (cardTags.Contains(CardTag.White))
		{
			retVal.Add(CardTag.White);
		}
		if (cardTags.Contains(CardTag.Black))
		{
			retVal.Add(CardTag.Black);
		}
		if (cardTags.Contains(CardTag.Blue))
		{
			retVal.Add(CardTag.Blue);
		}			
		return retVal;
	}

	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		float total = 0;

		foreach (Card card in GetPlayer().GetOpponent().cardsInHand)
		{
			if (card.tags.Contains(CardTag.Spell))
			{
				foreach (Card card2 in GetPlayer().GetOpponent().cardsInHand)
				{
					// The card != card2 test stops a card pairing with itself, but each unordered
					// pair is still visited twice. Two Red spells add 2 × multiplier, and three
					// Red spells form 6 ordered pairs and add 6 × multiplier.
					if (card != card2 && card2.tags.Contains(CardTag.Spell))
					{
						// A pair sharing two colours, such as Red and Blue, matches once per
						// shared colour in each direction.
						foreach (CardTag colorCardTag in filterForColor(card.tags))
						{
							foreach (CardTag colorCardTag2 in filterForColor(card2.tags))
							{
								if (colorCardTag == colorCardTag2)
								{
									total += multiplier;
								}
							}
						}
					}
				}
			}
		}
	

		if (total > 0)
		{
			GetPlayer().GetOpponent().TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, UnityEngine.Mathf.FloorToInt(total));
		}
	}
}
