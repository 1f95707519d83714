/*
 * Lets the player fuse two eligible owned cards into one new card for a gold cost that rises with
 * every fusion. ShowMenu filters and sorts the eligible cards into a grid, and clicks toggle them
 * in and out of a selection. When exactly two are selected, the fuse button opens a confirmation
 * panel with the two cards and a preview built by CreateFusedCard without adding it to the deck.
 * ConfirmAction pays the cost, builds the real fused card into the deck, removes the two
 * originals, saves, and redraws the menu or hands off to a final callback. Either way the preview
 * kept in tempFusedCard is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FusedCardsMenu : BasicMenu
{
    public FusedCard fusedCardPrefab;

    /// <summary>
    /// Fused cards created by this menu; RemoveFusedCard only destroys cards found here.
    /// </summary>
    public List<FusedCard> fusedCards = new List<FusedCard>();
    public List<Card> cards = new List<Card>();

    /// <summary>
    /// Cards clicked in the grid, in click order; index 0 and 1 become the two parts of the fusion.
    /// </summary>
    public List<VisibleCard> selectedVisibleCards = new List<VisibleCard>();

    /// <summary>
    /// Number of fusions so far; it sets the price through NextCost and only goes up.
    /// </summary>
    public int fusions;
    public GameObject confirmationPanel;
    public Transform confirmationCardHolder;
    public Transform confirmationCardHolder2;

    public Transform grid;
    public Button confirmButton;
    public Button fuseButton;
    public Text promptText;
    public Text goldText;
    public Text confirmationText;

    /// <summary>
    /// Optional callback set by ShowCardFusion; when present, a confirmed fusion closes this menu
    /// and runs it.
    /// </summary>
    public System.Action finalAction;

    /// <summary>
    /// The preview card from the latest FuseButtonPressed, which Cancel or Confirm destroys.
    /// </summary>
    public FusedCard tempFusedCard;

    private void Update()
    {
        //  if menu is showing
        if (gameObject.activeInHierarchy && MenuControl.Instance.infoMenu.gameObject.activeInHierarchy && Input.GetMouseButtonUp(0))
        {
            MenuControl.Instance.infoMenu.HideMenu();
            MenuControl.Instance.PlaySound("DropCard");
        }
    }

    public void ShowCardFusion(System.Action finalAction = null)
    {
        this.finalAction = finalAction;
        ShowMenu();
    }
    public override void ShowMenu()
    {
        base.ShowMenu();
        selectedVisibleCards.Clear();
        cards.Clear();

        List<Card> tempOwned = new List<Card>();
        tempOwned.AddRange(MenuControl.Instance.battleMenu.player.allOwnedCards);
        // Eligible cards are sorted by type string plus name, the same key the other card menus
        // use.
        foreach (Card card in tempOwned.OrderBy(x => MenuControl.Instance.GetCardTypeStringForTags(x.tags) + x.GetCardName()).ToList())
        {
            // Skips already fused cards, cards with a Consume component, cards flagged nonFusable,
            // and any card whose runtime type is a subclass of Card, so only plain Card instances
            // remain.
            if (card is FusedCard || card.GetComponent<Consume>() != null || card.nonFusable || card.GetType().IsSubclassOf(typeof(Card)))
            {
                continue;
            }
            cards.Add(card);
        }

        confirmationPanel.SetActive(false);

        foreach (Transform child in grid)
        {
            Destroy(child.gameObject);
        }

        foreach (Card card in cards)
        {
            GameObject placeholder = new GameObject();
            placeholder.transform.parent = grid;
            placeholder.AddComponent<RectTransform>();
            placeholder.transform.localScale = Vector3.one;


            VisibleCard newVisibleCard = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, placeholder.transform);
            newVisibleCard.RenderCardForMenu(card);
            newVisibleCard.transform.localScale = Vector3.one * .9f;
        }

        // Three cards per row at 312 units each, plus 60 units of padding, sized from the filtered
        // list.
        float height = Mathf.CeilToInt(cards.Count / 3f) * 312f + 60f;
        grid.parent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        fuseButton.interactable = false;

        // A cost of 0 shows the localized "Free" label instead of the number.
        promptText.text = MenuControl.Instance.GetLocalizedString("FuseCardsPrompt","Select two eligble cards to fuse. Cost:") + " " + (NextCost() == 0? MenuControl.Instance.GetLocalizedString("Free"):NextCost().ToString());

        goldText.text = MenuControl.Instance.heroMenu.gold.ToString();
    }

    public int NextCost()
    {
        // Grows by 10 per fusion: the first is free, the second costs 10, the third costs 20.
        return 10 * fusions;
    }

    public override void SelectVisibleCard(VisibleCard card)
    {
        string info = "<b>" + card.card.GetCardName() + "</b>\n";
        info = info + card.card.GetDescription();

        MenuControl.Instance.infoMenu.ShowInfo(info);
        MenuControl.Instance.PlaySound("LiftCard");
    }
    public override void ClickVisibleCard(VisibleCard card)
    {
        // Clicks are ignored while the confirmation panel is open, so the selected pair cannot
        // change under it.
        if (!confirmationPanel.activeInHierarchy)
        {
            if (selectedVisibleCards.Contains(card))
            {
                card.StopHighlight();
                selectedVisibleCards.Remove(card);
            }
            else
            {
                selectedVisibleCards.Add(card);
                card.ShowHighlight();
            }

            // Fuse is enabled only at exactly two selected cards; a third click disables it again.
            fuseButton.interactable = selectedVisibleCards.Count == 2;
        }

    }
    public void FuseButtonPressed()
    {
        FusedCard fusedCard;

        foreach (Transform child in confirmationCardHolder)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in confirmationCardHolder2)
        {
            Destroy(child.gameObject);
        }

        // Both source cards go into the first holder, and the preview goes into the second.
        VisibleCard visibleCard1 = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, confirmationCardHolder);
        visibleCard1.RenderCardForMenu(selectedVisibleCards[0].card);

        VisibleCard visibleCard2 = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, confirmationCardHolder);
        visibleCard2.RenderCardForMenu(selectedVisibleCards[1].card);

        confirmationPanel.SetActive(true);

        MenuControl.Instance.PlaySound("LiftCard");

        confirmationText.text = MenuControl.Instance.GetLocalizedString("FuseCardsConfirmationPrompt","Fused cards can no longer be upgraded. Are you sure you want to combine these cards?");
        confirmButton.interactable = true;
        // A cost equal to the gold on hand is still allowed; only a higher cost disables confirm.
        if (NextCost() > MenuControl.Instance.heroMenu.gold)
        {
            confirmationText.text =  MenuControl.Instance.GetLocalizedString("Not enough gold");
            confirmButton.interactable = false;
        }

        // Passing false keeps the preview out of the deck and out of fusedCards, and stores it in
        // tempFusedCard for later cleanup.
        fusedCard = CreateFusedCard(selectedVisibleCards[0].card, selectedVisibleCards[1].card, false);
        VisibleCard visibleCard3 = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, confirmationCardHolder2);
        visibleCard3.RenderCardForMenu(fusedCard);
    }

    public void CancelAction()
    {
        MenuControl.Instance.infoMenu.HideMenu();
        confirmationPanel.SetActive(false);
        MenuControl.Instance.PlaySound("ButtonSkip");
        // Only the preview is destroyed; the selection stays, so the player can reopen the panel
        // with the same pair.
        Destroy(tempFusedCard.gameObject);
    }

    public void ConfirmAction()
    {
        MenuControl.Instance.PlaySound("ButtonClick");
        MenuControl.Instance.infoMenu.HideMenu();
        MenuControl.Instance.heroMenu.SpendGold(NextCost());
        // The real card is built from the selected pair before the originals are removed and
        // before ShowMenu clears selectedVisibleCards.
        CreateFusedCard(selectedVisibleCards[0].card, selectedVisibleCards[1].card);
        MenuControl.Instance.battleMenu.player.allOwnedCards.Remove(selectedVisibleCards[0].card);
        MenuControl.Instance.battleMenu.player.allOwnedCards.Remove(selectedVisibleCards[1].card);
        fusions++;
        MenuControl.Instance.dataControl.SaveData();

        // Rebuilding refreshes the grid, the price text and the gold shown, because fusions and
        // gold have both changed.
        ShowMenu();

        if (finalAction != null)
        {
            HideMenu();
            finalAction();
        }
        Destroy(tempFusedCard.gameObject);
        MenuControl.Instance.notificationMenu.ShowNotification(MenuControl.Instance.GetLocalizedString("FusedCardConfirmationText","Your fused card has been placed in your deck"), null);
    }

    public FusedCard CreateFusedCard(Card cardA, Card cardB, bool addToDeck = true)
    {
        FusedCard fusedCard = Instantiate(fusedCardPrefab, transform);
        // Costs add up: sources costing 2 and 3 mana give a fused mana cost of 5, and action costs
        // add the same way.
        fusedCard.initialManaCost = cardA.initialManaCost + cardB.initialManaCost;
        fusedCard.initialActionCost = cardA.initialActionCost + cardB.initialActionCost;
        // The name reads "A - B" and the description puts A's text above B's; the art comes from
        // card A only.
        fusedCard.cardNames.Add(cardA.GetCardName() + " - " + cardB.GetCardName());
        fusedCard.descriptions.Add(cardA.GetDescription() + "\n" + cardB.GetDescription());
        fusedCard.sprite = cardA.sprite;
        fusedCard.tags.AddRange(cardA.tags);
        // Tags are a union: all of A's tags in order, then B's tags that A does not already have.
        foreach (CardTag tag in cardB.tags)
        {
            if (!fusedCard.tags.Contains(tag))
            {
                fusedCard.tags.Add(tag);
            }
        }
        // The sub-cards are new instances under the fused card's transform, so removing the
        // originals from the deck afterwards leaves them in place.
        Card subCardA = Instantiate(cardA, fusedCard.transform);
        Card subCardB = Instantiate(cardB, fusedCard.transform);
        fusedCard.subCards.Add(subCardA);
        fusedCard.subCards.Add(subCardB);

        if (addToDeck)
        {
            fusedCards.Add(fusedCard);
            MenuControl.Instance.heroMenu.AddCardToDeck(fusedCard);

        }
        else
        {
            tempFusedCard = fusedCard;
        }

        return fusedCard;
    }

    public void RemoveFusedCard(Card card)
    {
        // Cards that are not fused, or not created here as deck cards, are left alone.
        if (card is FusedCard && fusedCards.Contains((FusedCard)card))
        {
            Destroy(card.gameObject);
            fusedCards.Remove((FusedCard)card);
        }
    }
}
