/*
 * Adventure item that opens the card fusion menu with no card preselected.
 */
using UnityEngine;

public class AdventureItemCardFusion : AdventureItem
{
    public override void PerformItem(int index)
    {
        MenuControl.Instance.fusedCardsMenu.ShowCardFusion(null);
    }
}
