/*
 * Removes up to numberToRemove non-permanent effects from this player or, when fromSelf is false,
 * from the opponent. It walks currentEffects from the end toward the start. Only effects whose
 * isBeneficial equals beneficialEffects count, so one call strips either helpful or harmful
 * effects, never both.
 */
using UnityEngine;

public class RemoveLastEffects : Ability
{
    public int numberToRemove;
    public bool beneficialEffects;
    public bool fromSelf;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            int number = numberToRemove;
            // Without this check a start of 0 would be decremented to -1, never hit the break, and
            // remove every matching effect.
            if (number > 0)
            {
                if (fromSelf)
                {
                    // Walks backward so that removing an entry does not shift the entries still to
                    // be visited. With numberToRemove 2 and three matching effects, the last two
                    // in the list are removed.
                    for (int i = GetPlayer().currentEffects.Count - 1; i >= 0; i--)
                    {
                        Effect effect = GetPlayer().currentEffects[i];
                        if (!effect.isPermanent)
                        {
                            if ((effect.isBeneficial && beneficialEffects) || (!effect.isBeneficial && !beneficialEffects))
                            {
                                GetPlayer().LoseAnEffect(effect);
                                number--;
                                if (number == 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = GetPlayer().GetOpponent().currentEffects.Count - 1; i >= 0; i--)
                    {
                        Effect effect = GetPlayer().GetOpponent().currentEffects[i];
                        if (!effect.isPermanent)
                        {
                            if ((effect.isBeneficial && beneficialEffects) || (!effect.isBeneficial && !beneficialEffects))
                            {
                                GetPlayer().GetOpponent().LoseAnEffect(effect);
                                number--;
                                if (number == 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
