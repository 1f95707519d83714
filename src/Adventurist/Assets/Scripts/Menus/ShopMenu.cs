/*
 * One card grid serves four modes: buying from a list, taking a free treasure, upgrading an owned
 * card and removing one. A Show method sets the mode and list, RenderShop rebuilds the grid and
 * price, clicking a card selects it and enables confirm only if gold covers the price, and
 * ConfirmCard charges, applies the mode's change and returns to the adventure map. The purchase,
 * upgrade and removal counts raise later prices and are reset by HeroMenu when an adventure
 * starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : BasicMenu
{
    public Text titleText;
    public Text promptText;
    public Text goldText;
    public Transform grid;
    public Button confirmButton;

    public ShopMode shopMode;
    public int purchases;
    public int upgrades;
    public int removals;
    public List<Card> cards = new List<Card>();
    public List<VisibleCard> visibleCards = new List<VisibleCard>();
    /// <summary>
    /// -1 means no card is chosen; confirm stays disabled until ClickVisibleCard sets a real index.
    /// </summary>
    public int selectedCardIndex = -1;

    /// <summary>
    /// The price rises by 5 for each earlier use of the same mode, so the third upgrade costs 10 +
    /// 5*2 = 20. Treasure has no counter and costs 0.
    /// </summary>
    public int NextCost(ShopMode mode)
    {
        if (mode == ShopMode.Purchase)
        {
            return 10 + 5 * purchases;
        }
        if (mode == ShopMode.Upgrade)
        {
            return 10 + 5 * upgrades;
        }
        if (mode == ShopMode.Removal)
        {
            return 10 + 5 * removals;
        }
        return 0;
    }

    public void ShowShopPurchase(List<Card> cards, string title)
    {
        ShowShop(ShopMode.Purchase, cards, title);
    }

    public void ShowShopTreasure(List<Card> cards, string title)
    {
        ShowShop(ShopMode.Treasure, cards, title);
    }

    public void ShowShopUpgrade(string title)
    {
        // Only cards that have an upgradeCard are offered.
        List<Card> upgradable = new List<Card>();
        foreach (Card card in MenuControl.Instance.battleMenu.player.allOwnedCards)
        {
            if (card.upgradeCard != null)
            {
                upgradable.Add(card);
            }
        }
        ShowShop(ShopMode.Upgrade, upgradable, title);
    }

    public void ShowShopRemoval(string title)
    {
        // Passes a copy, so the shop's list is not the deck itself; removal then edits the deck
        // separately.
        ShowShop(ShopMode.Removal, new List<Card>(MenuControl.Instance.battleMenu.player.allOwnedCards), title);
    }

    void ShowShop(ShopMode mode, List<Card> shopCards, string title)
    {
        shopMode = mode;
        cards = shopCards;
        titleText.text = title;
        ShowMenu();
        RenderShop();
    }

    void RenderShop()
    {
        foreach (Transform child in grid)
        {
            Destroy(child.gameObject);
        }
        visibleCards.Clear();
        foreach (Card card in cards)
        {
            // Grid children and visibleCards are rebuilt in the same loop, so visibleCards[i]
            // shows cards[i].
            VisibleCard visibleCard = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, grid);
            visibleCard.RenderCardForMenu(card);
            visibleCards.Add(visibleCard);
        }

        selectedCardIndex = -1;
        confirmButton.interactable = false;
        goldText.text = MenuControl.Instance.heroMenu.gold.ToString();
        MenuControl.Instance.adventureMenu.RenderGold();
        int cost = NextCost(shopMode);
        // A cost of 0, as for Treasure, shows the localized word Free.
        promptText.text = MenuControl.Instance.GetLocalizedString("Cost", "Cost") + ": " + (cost == 0 ? MenuControl.Instance.GetLocalizedString("Free") : cost.ToString());
    }

    public override void ClickVisibleCard(VisibleCard card)
    {
        // The index into visibleCards also indexes cards, because RenderShop builds both lists in
        // the same order.
        selectedCardIndex = visibleCards.IndexOf(card);
        for (int i = 0; i < visibleCards.Count; i++)
        {
            if (i == selectedCardIndex)
            {
                visibleCards[i].ShowHighlight();
            }
            else
            {
                visibleCards[i].StopHighlight();
            }
        }

        // Compared against the price at click time; with 15 gold and a price of 20, the button
        // stays off.
        confirmButton.interactable = NextCost(shopMode) <= MenuControl.Instance.heroMenu.gold;
        if (!confirmButton.interactable)
        {
            promptText.text = MenuControl.Instance.GetLocalizedString("Not enough gold");
        }
        MenuControl.Instance.PlaySound("LiftCard");
    }

    public override void SelectVisibleCard(VisibleCard card)
    {
        MenuControl.Instance.infoMenu.ShowInfo("<b>" + card.card.GetCardName() + "</b>\n" + card.card.GetDescription());
    }

    public override void DeSelectVisibleCard(VisibleCard card)
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }

    public void ConfirmCard()
    {
        Card card = cards[selectedCardIndex];
        HeroMenu heroMenu = MenuControl.Instance.heroMenu;
        List<Card> deck = MenuControl.Instance.battleMenu.player.allOwnedCards;
        // Gold is charged before the counter for the mode is raised, so the price paid is the one
        // shown.
        heroMenu.SpendGold(NextCost(shopMode));
        MenuControl.Instance.PlaySound("ButtonClick");

        if (shopMode == ShopMode.Purchase)
        {
            purchases++;
            heroMenu.AddCardToDeck(card);
            // A bought card leaves the offer. While cards remain, the shop saves and stays open at
            // the new price; buying the last card falls through to LeaveShop.
            cards.Remove(card);
            if (cards.Count > 0)
            {
                MenuControl.Instance.dataControl.SaveData();
                RenderShop();
                return;
            }
        }

        if (shopMode == ShopMode.Treasure)
        {
            heroMenu.AddCardToDeck(card);
        }
        else if (shopMode == ShopMode.Upgrade)
        {
            upgrades++;
            // Replaces the first matching copy in place, keeping its deck position; if the deck
            // holds duplicates, only one is upgraded.
            deck[deck.IndexOf(card)] = card.upgradeCard;
        }
        else if (shopMode == ShopMode.Removal)
        {
            removals++;
            // List.Remove drops only the first matching copy.
            deck.Remove(card);
            MenuControl.Instance.fusedCardsMenu.RemoveFusedCard(card);
        }
        LeaveShop();
    }

    public void LeaveShop()
    {
        HideMenu();
        MenuControl.Instance.infoMenu.HideMenu();
        // Both confirming and leaving directly call RemoveItem, which clears the shop item from
        // the map.
        MenuControl.Instance.adventureMenu.RemoveItem();
        MenuControl.Instance.adventureMenu.ShowMenu();
    }
}
