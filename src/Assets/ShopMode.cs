/// <summary>
/// Modes a shop can run in: purchase, treasure, upgrade or removal.
/// </summary>
public enum ShopMode
{
    Purchase,
    Treasure,
    Upgrade,
    Removal
}
