/*
 * Gives this player, or the opponent when ToOpponent is set, an effect from effectTemplate. Its
 * amount is this effect's charges times multiplier, rounded down. E.g. 5 charges at 0.5 give 2,
 * and a result of 0 or less applies nothing.
 */
using UnityEngine;

public class ApplyEffectBasedOnCharges : Ability
{
    public bool ToOpponent;
    public Effect effectTemplate;
    public float multiplier = 1f;

    public override void PerformAbility()
    {
        base.PerformAbility();
        if (!CheckConditionals()) return;

        int amount = Mathf.FloorToInt(GetEffect().charges * multiplier);
        if (ToOpponent)
        {
            if (amount > 0)
            {
                GetPlayer().GetOpponent().GainAnEffect(GetCard(), null, effectTemplate, amount, false);
            }
        }
        else
        {
            if (amount > 0)
            {
                GetPlayer().GainAnEffect(GetCard(), null, effectTemplate, amount, false);
            }
        }
    }
}
