/*
 * True when the owner's hand size is within minCards to maxCards inclusive, so 2 to 4 accepts 2, 3
 * or 4.
 */
using UnityEngine;

public class ConditionalCardsInHand : Conditional
{
    public int minCards;
    public int maxCards;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        return ownerPlayer.cardsInHand.Count >= minCards && ownerPlayer.cardsInHand.Count <= maxCards;
    }
}
