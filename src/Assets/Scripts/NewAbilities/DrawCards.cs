/*
 * Draws cardsToDraw cards one at a time for the owner, or for the opponent with enemyDraws; zero
 * or negative counts draw nothing.
 */
using UnityEngine;

public class DrawCards : Ability
{
	public int cardsToDraw;
	public bool enemyDraws;

	public override void PerformAbility()
	{
		base.PerformAbility();
		if (!CheckConditionals()) return;
		
		for (int i = 0; i < cardsToDraw; i++)
		{
			if (enemyDraws)
			{
				GetPlayer().GetOpponent().DrawACard();
			}
			else
			{
				GetPlayer().DrawACard();
			}
		}	
	}
}
