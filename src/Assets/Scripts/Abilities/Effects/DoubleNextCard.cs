/*
 * When the owner plays a matching card, this queues a triggered ability that removes this effect
 * and then plays the card again.
 */
using UnityEngine;

public class DoubleNextCard : Ability
{
    public CardTag cardTagToMatch;

    public override void CardPlayed(Card card)
    {
        base.CardPlayed(card);

        if (card.cardOwner == GetPlayer())
        {
            if (card.tags.Contains(cardTagToMatch) || cardTagToMatch == CardTag.Any)
            {
                // Captured now so the queued delegate removes this same effect even if it runs
                // later.
                Effect effect = GetEffect();
                MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
                {
                    card.cardOwner.LoseAnEffect(effect);
                    card.PlayThisCard(false, false);
                });
            }
        }
    }
}
