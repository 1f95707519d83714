/*
 * Exhausts up to cardsToExhaust random cards from a pool built from the zones chosen by the six
 * from flags. The zones are the owner's and the opponent's hand, library and discard pile. The
 * pool can be limited to cards carrying tagToMatch, and it is rebuilt from the current zones on
 * every pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExhaustRandomCard : Ability
{
	public int cardsToExhaust;
	public CardTag tagToMatch = CardTag.Any;
	public bool fromMyHand;
	public bool fromMyLibrary;
	public bool fromMyDiscard;
	public bool fromEnemyHand;
	public bool fromEnemyLibrary;
	public bool fromEnemyDiscard;
	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		for (int i = 0; i < cardsToExhaust; i++)
		{
			// With no from flag set the pool stays empty and nothing is exhausted.
			List<Card> possibleCardsToExhaust = new List<Card> ();
			if (fromMyHand)
			{
				possibleCardsToExhaust.AddRange(GetPlayer().cardsInHand);
			}
			if (fromEnemyHand)
			{
				possibleCardsToExhaust.AddRange(GetPlayer().GetOpponent().cardsInHand);
			}
			if (fromMyLibrary)
			{
				possibleCardsToExhaust.AddRange(GetPlayer().cardsInLibrary);
			}
			if (fromEnemyLibrary)
			{
				possibleCardsToExhaust.AddRange(GetPlayer().GetOpponent().cardsInLibrary);
			}
			if (fromMyDiscard)
			{
				possibleCardsToExhaust.AddRange(GetPlayer().cardsInDiscard);
			}
			if (fromEnemyDiscard)
			{
				possibleCardsToExhaust.AddRange(GetPlayer().GetOpponent().cardsInDiscard);
			}
			if (tagToMatch != CardTag.Any) // filter
			{
				// Looping over a ToArray snapshot lets non-matching cards be removed from the live
				// list during the foreach.
				foreach (Card possibleCard in possibleCardsToExhaust.ToArray())
				{
					if (!possibleCard.tags.Contains(tagToMatch))
					{
						possibleCardsToExhaust.Remove(possibleCard);
					}
				}
			}
			if (possibleCardsToExhaust.Count > 0)
			{
				// Every pooled card has equal odds, so larger zones lose cards more often; 8
				// library cards and 2 hand cards give a hand card 2 chances in 10.
				possibleCardsToExhaust[UnityEngine.Random.Range(0, possibleCardsToExhaust.Count)].ExhaustThisCard();
			}
		}	
	}
}
