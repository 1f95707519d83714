using UnityEngine;

/// <summary>
/// Compares the owner's hand size with the opponent's. It checks for more if haveMore is set, else
/// for fewer if haveLess is set, and otherwise for equal.
/// </summary>
public class ConditionalCardsInHandThenEnemy : Conditional
{
    public bool haveMore;
    public bool haveLess;

    public override bool CheckConditional(Card card, Effect effect, Skill skill, Player ownerPlayer)
    {
        // haveMore takes precedence when both flags are set.
        if (haveMore)
        {
            return ownerPlayer.cardsInHand.Count > ownerPlayer.GetOpponent().cardsInHand.Count;
        }
        else if (haveLess)
        {
            return ownerPlayer.cardsInHand.Count < ownerPlayer.GetOpponent().cardsInHand.Count;
        }

        return ownerPlayer.cardsInHand.Count == ownerPlayer.GetOpponent().cardsInHand.Count;
    }
}
