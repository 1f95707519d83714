/*
 * Consumes blockAmountToRemove charges from the first EffectBlock on this player when fromSelf is
 * set, or on the opponent otherwise. A side with no block is left alone.
 */
using UnityEngine;

public class RemoveBlock : Ability
{
    public int blockAmountToRemove;
    public bool fromSelf;

    public override void PerformAbility()
    {
        base.PerformAbility();

        if (CheckConditionals())
        {
            if (fromSelf)
            {
                if (GetPlayer().GetEffectsOfType<EffectBlock>().Count > 0)
                {
                    // Only the first block effect in the list is reduced, even if the side has
                    // several.
                    GetPlayer().GetEffectsOfType<EffectBlock>()[0].ConsumeCharges(blockAmountToRemove);
                }
            }
            else
            {
                if (GetPlayer().GetOpponent().GetEffectsOfType<EffectBlock>().Count > 0)
                {
                    GetPlayer().GetOpponent().GetEffectsOfType<EffectBlock>()[0].ConsumeCharges(blockAmountToRemove);
                }
            }
        }
    }
}
