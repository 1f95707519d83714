/*
 * Strips every effect whose isPermanent is false from both this player and the opponent, leaving
 * permanent effects in place.
 */
using UnityEngine;

public class RemoveAllNonPermanentEffects : Ability
{
    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            // Loops over a snapshot so LoseAnEffect can change currentEffects during iteration.
            foreach (Effect effect in GetPlayer().currentEffects.ToArray())
            {
                if (!effect.isPermanent)
                {
                    GetPlayer().LoseAnEffect(effect);
                }
            }

            foreach (Effect effect in GetPlayer().GetOpponent().currentEffects.ToArray())
            {
                if (!effect.isPermanent)
                {
                    GetPlayer().GetOpponent().LoseAnEffect(effect);
                }
            }
        }
    }
}
