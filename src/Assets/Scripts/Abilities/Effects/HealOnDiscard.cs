/*
 * Whenever one of the owner's cards is discarded, this queues a triggered ability that heals the
 * owner by healAmount.
 */
using UnityEngine;

public class HealOnDiscard : Ability
{
    public int healAmount;

    public override void CardDiscarded(Card card)
    {
        base.CardDiscarded(card);

        if (card.cardOwner == GetPlayer())
        {
            MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
            {
                GetPlayer().HealHP(GetCard(), null, healAmount);
            });
        }
    }
}
