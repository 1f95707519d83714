/*
 * Removes every effect built from effectTemplate, found by comparing each effect's templateEffect
 * reference. Effects are removed from the opponent when fromOpponent is set and from this player
 * otherwise.
 */
using UnityEngine;

public class RemoveTemplateEffect : Ability
{
    public bool fromOpponent;
    public Effect effectTemplate;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (fromOpponent)
            {
                // The ToArray snapshot lets LoseAnEffect alter currentEffects mid-loop; all
                // matches are removed, not just the first.
                foreach (Effect effect in GetPlayer().GetOpponent().currentEffects.ToArray())
                {
                    if (effect.templateEffect == effectTemplate)
                    {
                        GetPlayer().GetOpponent().LoseAnEffect(effect);
                    }
                }
            }
            else
            {
                foreach (Effect effect in GetPlayer().currentEffects.ToArray())
                {
                    if (effect.templateEffect == effectTemplate)
                    {
                        GetPlayer().LoseAnEffect(effect);
                    }
                }
            }
        }
    }
}
