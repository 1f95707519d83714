/*
 * Opens the shop in upgrade mode, titled with this item's name.
 */
using UnityEngine;

public class AdventureItemUpgradeCards : AdventureItem
{
    public override void PerformItem(int index)
    {
        MenuControl.Instance.shopMenu.ShowShopUpgrade(GetName());
    }
}
