/// <summary>
/// Bundles a card, an effect and a parameterless action to run for them.
/// </summary>
public class TriggeredAbility
{
    public Card card;
    public Effect effect;
    public System.Action actionToPerform;
}
