/*
 * When any player gains an effect whose templateEffect is effectTemplate, queues a triggered
 * ability that calls DrawThisCard on this card. Nothing is queued while the card is already in its
 * owner's hand or removed from the game.
 */
using System;

public class MoveCardToHandOnGainTemplateEffect : Ability
{
	public Effect effectTemplate;

	public override void PlayerGainedEffect(Player player, Effect effect)
	{
		base.PlayerGainedEffect(player, effect);
		if (!CheckConditionals()) return;

		if (effect.templateEffect == effectTemplate)
		{
			if (!GetCard().cardOwner.cardsRemovedFromGame.Contains(GetCard()) && !GetCard().cardOwner.cardsInHand.Contains(GetCard()))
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
