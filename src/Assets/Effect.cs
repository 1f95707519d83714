/*
 * Player-held collectible with charges; once ConsumeCharges reaches zero or below, it clamps
 * charges to zero and has playerEffected lose and destroy the effect.
 */
using UnityEngine;

public class Effect : CollectibleItem
{
    public int charges;
    public Effect templateEffect;
    public Player playerEffected;
    public bool isPermanent;
    public bool isBeneficial = true;

    public void ConsumeCharges(int amount)
    {
        charges -= amount;
        if (charges <= 0)
        {
            charges = 0;
            playerEffected.LoseAnEffect(this);
        }
    }
}
