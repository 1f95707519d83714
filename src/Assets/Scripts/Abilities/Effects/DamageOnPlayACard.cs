/*
 * Queues damage to whoever plays a qualifying card: the opponent when affectsEnemy is set, the
 * owner when affectsSelf is set.
 */
using UnityEngine;

public class DamageOnPlayACard : Ability
{
    public CardTag cardTagToMatch;
    public bool notMatching;
    public bool affectsSelf;
    public bool affectsEnemy;
    public int damageAmount;
    public DamageType damageType;

    public override void CardPlayed(Card card)
    {
        base.CardPlayed(card);

        // && binds tighter than ||, so this reads as (match and not notMatching) or (no match and
        // notMatching); the Any shortcut only applies in the first case.
        if ((card.tags.Contains(cardTagToMatch) || cardTagToMatch == CardTag.Any) && !notMatching ||
            (!card.tags.Contains(cardTagToMatch)) && notMatching)
        {
            if (affectsEnemy && card.cardOwner == GetPlayer().GetOpponent())
            {
                // The player is captured now so the queued delegate damages this owner's side when
                // it runs later.
                Player player = GetPlayer();
                MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
                {
                    player.GetOpponent().TakeDamageFrom(null, GetEffect(), null, damageType, damageAmount);
                });
            }

            if (affectsSelf && card.cardOwner == GetPlayer())
            {
                Player player = GetPlayer();
                MenuControl.Instance.battleMenu.AddTriggeredAbility(GetCard(), GetEffect(), delegate
                {
                    player.TakeDamageFrom(null, GetEffect(), null, damageType, damageAmount);
                });
            }
        }
    }
}
