using UnityEngine;

/// <summary>
/// True when the owner's first effect matching the template has at least one charge and at least
/// minAmount charges.
/// </summary>
public class ConditionalEffectChargesAboveAmount : Conditional
{
    public int minAmount;
    public Effect effectWithChargesTemplate;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        if (ownerPlayer.GetEffectsLikeTemplate(effectWithChargesTemplate).Count > 0)
        {
            Effect playerChargesEffect = ownerPlayer.GetEffectsLikeTemplate(effectWithChargesTemplate)[0];

            if (playerChargesEffect != null)
            {
                // A zero-charge effect fails even when minAmount is 0 or less.
                if (playerChargesEffect.charges > 0)
                {
                    return playerChargesEffect.charges >= minAmount;
                }
            }
        }

        return false;
    }
}
