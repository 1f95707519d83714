/*
 * Opens the shop in removal mode, titled with this item's name.
 */
using UnityEngine;

public class AdventureItemRemoveCards : AdventureItem
{
    public override void PerformItem(int index)
    {
        MenuControl.Instance.shopMenu.ShowShopRemoval(GetName());
    }
}
