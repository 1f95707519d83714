/*
 * Card that holds sub-cards; Ability.GetCard returns an enclosing FusedCard before the object's
 * own Card.
 */
using System.Collections.Generic;

public class FusedCard : Card
{
    public List<Card> subCards = new List<Card>();
}
