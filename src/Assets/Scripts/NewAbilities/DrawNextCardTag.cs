/*
 * On each of cardsToDraw passes, draws the first card carrying tagToMatch from the library and
 * discard pile of the owner or, with enemyDraws, of the opponent.
 */
using UnityEngine;

public class DrawNextCardTag : Ability
{
	public int cardsToDraw;
	public CardTag tagToMatch;
	public bool enemyDraws;

	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		for (int i = 0; i < cardsToDraw; i++)
		{
			System.Collections.Generic.List<Card> possibleDraws = new System.Collections.Generic.List<Card>();
			if (enemyDraws)
			{
				possibleDraws.AddRange(GetPlayer().GetOpponent().cardsInLibrary);
				possibleDraws.AddRange(GetPlayer().GetOpponent().cardsInDiscard);
			}
			else
			{
				possibleDraws.AddRange(GetPlayer().cardsInLibrary);
				possibleDraws.AddRange(GetPlayer().cardsInDiscard);
			}
			// Library cards are listed before discards, so the discard pile is used only when no
			// library card matches. break limits each pass to one draw, and a pass with no match
			// draws nothing.
			foreach (Card card in possibleDraws)
			{
				if (card.tags.Contains(tagToMatch) || tagToMatch == CardTag.Any)
				{
					card.DrawThisCard();
					break;
				}
			}
		}	
	}
}
