/*
 * Shows either the player's owned cards or their current effects in a scrolling three-column grid,
 * switching between the two views. ShowMenu sets the card-count title, clears any info popup and
 * opens the deck view. ShowDeck and ShowEnhancers each clear the grid, redraw it and resize the
 * grid's parent; they also disable the button for the view now showing and enable the other one.
 * Selecting a card or enhancer shows its info popup, which Update or DeSelectVisibleEnhancer
 * hides.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DeckListMenu : BasicMenu
{
    public Text titleText;

    public Transform grid;

    public VisibleEnhancer visibleEnhancerPrefab;

    public Button deckButton;
    public Button enhancersButton;

    private void Update()
    {
        // Update only reacts while both this menu and the info popup are active, so a mouse
        // release just closes the popup.
        if (gameObject.activeInHierarchy && MenuControl.Instance.infoMenu.gameObject.activeInHierarchy)
        {
            if (Input.GetMouseButtonUp(0))
            {
                HideDescription();
                MenuControl.Instance.PlaySound("DropCard");
            }
        }
    }

    public override void ShowMenu()
    {
        base.ShowMenu();
        HideDescription();
        // The localized format string gets the owned-card count as {0}.
        titleText.text = string.Format(MenuControl.Instance.GetLocalizedString("DeckButtonLabel", "My Deck: {0} cards"), MenuControl.Instance.battleMenu.player.allOwnedCards.Count.ToString());
        ShowDeck();
    }

    public void ShowDeck()
    {
        foreach (Transform child in grid)
        {
            Destroy(child.gameObject);
        }

        // The sort runs on a copy, so the player's allOwnedCards keeps its own order.
        List<Card> tempOwned = new List<Card>();
        tempOwned.AddRange(MenuControl.Instance.battleMenu.player.allOwnedCards);
        foreach (Card card in tempOwned.OrderBy(x => MenuControl.Instance.GetCardTypeStringForTags(x.tags) + x.GetCardName()).ToList())
        {
            // A bare placeholder under the grid holds each scaled card, so the grid lays out the
            // placeholder and not the card's own transform.
            GameObject placeholder = new GameObject();
            placeholder.transform.parent = grid;
            placeholder.AddComponent<RectTransform>();
            placeholder.transform.localScale = Vector3.one;

            VisibleCard newVisibleCard = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, placeholder.transform);
            newVisibleCard.RenderCardForMenu(card);
            newVisibleCard.transform.localScale = Vector3.one * .9f;

            // Every row of three is 312 units tall, plus 60 units of padding: 10 cards give
            // ceil(3.33) = 4 rows, so 4 * 312 + 60 = 1308. The grid's parent is the element that
            // gets resized.
            float height = Mathf.CeilToInt(MenuControl.Instance.battleMenu.player.allOwnedCards.Count / 3f) * 312f + 60f;
            grid.parent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        }

        // The button for the view now showing is disabled, so pressing it again cannot rebuild the
        // same view.
        deckButton.interactable = false;
        enhancersButton.interactable = true;
    }

    public void ShowEnhancers()
    {
        foreach (Transform child in grid)
        {
            Destroy(child.gameObject);
        }

        foreach (Effect effect in MenuControl.Instance.battleMenu.player.currentEffects)
        {
            GameObject placeholder = new GameObject();
            placeholder.transform.parent = grid;
            placeholder.AddComponent<RectTransform>();
            placeholder.transform.localScale = Vector3.one;

            VisibleEnhancer newVisibleCard = Instantiate(visibleEnhancerPrefab, placeholder.transform);
            newVisibleCard.RenderEffect(effect);
            newVisibleCard.transform.localScale = Vector3.one * .9f;

            // Same height formula as the deck view, but counting effects. It is only applied when
            // there is at least one effect, so with none the previous height stays.
            float height = Mathf.CeilToInt(MenuControl.Instance.battleMenu.player.currentEffects.Count / 3f) * 312f + 60f;
            grid.parent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        }

        deckButton.interactable = true;
        enhancersButton.interactable = false;
    }

    public override void SelectVisibleCard(VisibleCard card)
    {
        // This view uses the card's menu description, not the plain description the other menus
        // show.
        ShowDescription("<b>" + card.card.GetCardName() + "</b>\n" + card.card.GetMenuDescription());
        MenuControl.Instance.PlaySound("LiftCard");
    }

    void ShowDescription(string textString)
    {
        MenuControl.Instance.infoMenu.ShowInfo(textString);
    }

    void HideDescription()
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }

    public override void SelectVisibleEnhancer(VisibleEnhancer enhancer)
    {
        ShowDescription("<b>" + enhancer.effect.GetCardName() + "</b>\n" + enhancer.effect.GetDescription());
        MenuControl.Instance.PlaySound("LiftCard");
    }
    /// <summary>
    /// Enhancers hide their info when deselected; cards rely on Update's mouse-release check
    /// instead.
    /// </summary>
    public override void DeSelectVisibleEnhancer(VisibleEnhancer enhancer)
    {
        HideDescription();
    }
}
