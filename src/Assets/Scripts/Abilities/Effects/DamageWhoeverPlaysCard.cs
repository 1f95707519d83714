/*
 * Whenever any player plays a card tagged cardTagToMatch, or any card for Any, this queues
 * damageAmount damage to that card's owner.
 */
using UnityEngine;

public class DamageWhoeverPlaysCard : Ability
{
    public CardTag cardTagToMatch;
    public DamageType damageType;
    public int damageAmount;

    public override void CardPlayed(Card card)
    {
        base.CardPlayed(card);

        if (card.tags.Contains(cardTagToMatch) || cardTagToMatch == CardTag.Any)
        {
            MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
            {
                card.cardOwner.TakeDamageFrom(GetCard(), GetEffect(), GetSkill(), damageType, damageAmount);
            });
        }
    }
}
