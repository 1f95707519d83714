/*
 * Discards up to cardsToDiscard random cards, one per pass, from the owner's hand with selfDiscard
 * or from the opponent's hand otherwise. Candidates can be limited to cards carrying tagToMatch.
 * The candidate list is rebuilt from the current hand on every pass.
 */
using UnityEngine;

public class DiscardCards : Ability
{
	public int cardsToDiscard;
	public bool selfDiscard;
	public CardTag tagToMatch = CardTag.Any;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		for (int i = 0; i < cardsToDiscard; i++)
		{
			if (selfDiscard)
			{
				var possibleCardsToDiscard = new System.Collections.Generic.List<Card>();
				possibleCardsToDiscard.AddRange(GetPlayer().cardsInHand);
				if (tagToMatch != CardTag.Any) // filter
				{
					// Iterating a ToArray snapshot lets Remove shrink the list without breaking
					// the foreach.
					foreach (Card possibleCard in possibleCardsToDiscard.ToArray())
					{
						if (!possibleCard.tags.Contains(tagToMatch))
						{
							possibleCardsToDiscard.Remove(possibleCard);
						}
					}
				}
				// When no card qualifies the pass does nothing, so fewer than cardsToDiscard cards
				// may be discarded.
				if (possibleCardsToDiscard.Count > 0)
				{
					// Random.Range with int arguments excludes the upper bound, so the index
					// always lies in 0..Count-1.
					possibleCardsToDiscard[Random.Range(0, possibleCardsToDiscard.Count)].DiscardThisCard();
				}
			}
			else
			{
				var possibleCardsToDiscard = new System.Collections.Generic.List<Card>();
				possibleCardsToDiscard.AddRange(GetPlayer().GetOpponent().cardsInHand);
				if (tagToMatch != CardTag.Any) // filter
				{
					foreach (Card possibleCard in possibleCardsToDiscard.ToArray())
					{
						if (!possibleCard.tags.Contains(tagToMatch))
						{
							possibleCardsToDiscard.Remove(possibleCard);
						}
					}
				}
				if (possibleCardsToDiscard.Count > 0)
				{
					possibleCardsToDiscard[Random.Range(0, possibleCardsToDiscard.Count)].DiscardThisCard();
				}
			}
		}	
	}
}
