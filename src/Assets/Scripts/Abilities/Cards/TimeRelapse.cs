/*
 * Snapshots the owner's HP and mana when the effect carrying this ability is gained. On perform it
 * restores both to those values and removes that effect.
 */
using UnityEngine;

public class TimeRelapse : Ability
{
    public int hitPoints;
    public int manaPoints;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            // Assigns directly, so HP and mana return exactly to the snapshot whether they rose or
            // fell since.
            GetPlayer().currentHP = hitPoints;
            GetPlayer().currentMana = manaPoints;
            GetPlayer().LoseAnEffect(GetEffect());
        }
    }

    public override void PlayerGainedEffect(Player player, Effect effect)
    {
        base.PlayerGainedEffect(player, effect);

        if (GetPlayer() == player && GetEffect() == effect)
        {
            hitPoints = GetPlayer().currentHP;
            manaPoints = GetPlayer().currentMana;
        }
    }
}
