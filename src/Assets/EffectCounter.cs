/// <summary>
/// A Distraction on the same object decides; without one, only cards owned by the affected player's
/// opponent can be countered.
/// </summary>
public class EffectCounter : Effect
{
    public bool CanCounterCard(Card card)
    {
        Distraction distraction = GetComponent<Distraction>();
        if (distraction != null)
        {
            return distraction.CanCounterCard(card);
        }

        return card.cardOwner == playerEffected.GetOpponent();
    }
}
