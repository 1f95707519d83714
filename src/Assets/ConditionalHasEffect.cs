using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// True when the owner has an effect like any listed template, and notApplied inverts the result.
/// An empty list returns notApplied.
/// </summary>
public class ConditionalHasEffect : Conditional
{
    public List<Effect> effectTemplates = new List<Effect>();
    public bool notApplied;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        foreach (Effect effectTemplate in effectTemplates)
        {
            if (ownerPlayer.GetEffectsLikeTemplate(effectTemplate).Count > 0)
            {
                return !notApplied;
            }
        }

        return notApplied;
    }
}
