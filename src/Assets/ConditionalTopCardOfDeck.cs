/*
 * True when the library is non-empty and its index 0 card has tagToMatch. Contains compares tags
 * literally, so Any matches only a card that carries the Any tag itself.
 */
using UnityEngine;

public class ConditionalTopCardOfDeck : Conditional
{
    public CardTag tagToMatch = CardTag.Any;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        if (ownerPlayer.cardsInLibrary.Count > 0 && ownerPlayer.cardsInLibrary[0].tags.Contains(tagToMatch))
        {
            return true;
        }

        return false;
    }
}
