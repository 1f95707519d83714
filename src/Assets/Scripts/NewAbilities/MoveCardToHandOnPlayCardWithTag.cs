/*
 * When a card carrying tagToMatch is played by the owner, or by the opponent with enemyPlaysCard,
 * queues a triggered ability that calls DrawThisCard on this card. Nothing is queued if the played
 * card is this card, or if this card is already in hand or removed from the game.
 */
using System;

public class MoveCardToHandOnPlayCardWithTag : Ability
{
	public CardTag tagToMatch = CardTag.Any;
	public bool enemyPlaysCard;
	
	public override void CardPlayed(Card card)
    {
		base.CardPlayed(card);
		if (!CheckConditionals()) return;

		if (((!enemyPlaysCard && card.cardOwner == GetPlayer()) 
		      || (enemyPlaysCard && card.cardOwner == GetPlayer().GetOpponent())))
		{
			if (!GetCard().cardOwner.cardsRemovedFromGame.Contains(GetCard()) && !GetCard().cardOwner.cardsInHand.Contains(GetCard()) && card != GetCard())
			{
				if (tagToMatch == CardTag.Any || card.tags.Contains(tagToMatch))
				{
					MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), null,
						new Action (
				        	delegate
				        	{
								GetCard().DrawThisCard();
							}
						)
					);
				}
			}
		}
    }
}
