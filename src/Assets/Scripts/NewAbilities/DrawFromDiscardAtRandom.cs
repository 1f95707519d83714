/*
 * Calls DrawThisCard on up to cardsToDraw random cards from a discard pile: the owner's, or the
 * opponent's with enemyDraws.
 */
using UnityEngine;

public class DrawFromDiscardAtRandom : Ability
{
	public int cardsToDraw;
	public bool enemyDraws;

	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		for (int i = 0; i < cardsToDraw; i++)
		{
			// The candidate list is rebuilt each pass from the current pile, and a pass finding an
			// empty pile does nothing.
			System.Collections.Generic.List<Card> possibleDraws = new System.Collections.Generic.List<Card>();
			if (enemyDraws)
			{
				possibleDraws.AddRange(GetPlayer().GetOpponent().cardsInDiscard);
			}
			else
			{
				possibleDraws.AddRange(GetPlayer().cardsInDiscard);
			}
			if (possibleDraws.Count > 0)
			{
				possibleDraws[Random.Range(0, possibleDraws.Count)].DrawThisCard();
			}
		}	
	}
}
