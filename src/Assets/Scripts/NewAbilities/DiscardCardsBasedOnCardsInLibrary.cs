/*
 * Counts library cards carrying tagToMatchInLibrary, in the owner's library with selfLibraryCards
 * or the opponent's otherwise, then performs that many random discards. Each discard picks from
 * the owner's hand with selfDiscard or from the opponent's hand otherwise, filtered by tagToMatch.
 * The count is fixed before any discard happens.
 */
using UnityEngine;

public class DiscardCardsBasedOnCardsInLibrary : Ability
{
	/// <summary>
	/// There are two independent filters: this one chooses what is counted in the library, and
	/// tagToMatch chooses what may be discarded. CardTag.Any disables either filter.
	/// </summary>
	public CardTag tagToMatchInLibrary = CardTag.Any;
	public CardTag tagToMatch = CardTag.Any;
	public bool selfLibraryCards;
	public bool selfDiscard;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		int amountInLibrary = 0;
		if (selfLibraryCards)
		{
			foreach (Card card in GetPlayer().cardsInLibrary)
			{
				if (card.tags.Contains(tagToMatchInLibrary) || tagToMatchInLibrary == CardTag.Any)
				{
					amountInLibrary ++;
				}
			}		
		}
		else
		{
			foreach (Card card in GetPlayer().GetOpponent().cardsInLibrary)
			{
				if (card.tags.Contains(tagToMatchInLibrary) || tagToMatchInLibrary == CardTag.Any)
				{
					amountInLibrary ++;
				}
			}	
		}

		// The library count is only an upper bound. Any pass whose filtered hand is empty discards
		// nothing, so 4 matching library cards against a hand with no matching card discard 0.
		for (int i = 0; i < amountInLibrary; i++)
		{
			if (selfDiscard)
			{
				var possibleCardsToDiscard = new System.Collections.Generic.List<Card>();
				possibleCardsToDiscard.AddRange(GetPlayer().cardsInHand);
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
			else
			{
				var possibleCardsToDiscard = new System.Collections.Generic.List<Card>();
				possibleCardsToDiscard.AddRange(GetPlayer().GetOpponent().cardsInHand);
				if (tagToMatch != CardTag.Any) // filter
				{
					// Looping over a ToArray snapshot keeps the foreach valid while non-matching
					// cards are removed.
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
