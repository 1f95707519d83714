/// <summary>
/// Records a card together with a flag telling whether it is being discarded.
/// </summary>
public class CardUsedByPlayer
{
    public Card card;
    public bool isDiscarding;
}
