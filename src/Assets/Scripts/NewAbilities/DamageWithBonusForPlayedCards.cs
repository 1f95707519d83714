/*
 * Extends Damage so that each card the owner plays with cardTagToMatch raises damageAmount by 1.
 */
using UnityEngine;

public class DamageWithBonusForPlayedCards : Damage
{
	public int initialDamage;
	public CardTag cardTagToMatch;
	public bool resetEveryTurnToZero;
	bool playedOnce;
	public override void CardPlayed(Card card)
	{
		base.CardPlayed(card);
		// This card's own play is skipped once, so playing it does not raise its own damage.
		// playedOnce is re-armed only by the turn-start reset, so without resetEveryTurnToZero the
		// skip happens only the first time.
		if (card == GetComponent<Card>() && playedOnce == false)
		{
			playedOnce = true;
			return;	
		}
		if (card.cardOwner == GetPlayer() && (card.tags.Contains(cardTagToMatch) || cardTagToMatch == CardTag.Any))
			{
				damageAmount += 1;
			}
	}
	public override void PlayerStartedTurn(Player player)
	{
		base.PlayerStartedTurn(player);
		if (resetEveryTurnToZero && player == GetPlayer())
		{
			damageAmount = initialDamage;
			playedOnce = false;
		}
	}
}
