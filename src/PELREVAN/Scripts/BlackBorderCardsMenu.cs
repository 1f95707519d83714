/*
 * Shows every special-border card the player has earned in a sorted, scrollable three-column grid.
 * ShowMenu copies and sorts the cards, clears the grid, sizes the scroll content for the full list
 * and resets the render counter. Update then adds cards 24 at a time as the content panel scrolls
 * down, and closes the info popup on mouse release. Selecting a card opens that popup with the
 * card's name and description.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BlackBorderCardsMenu : BasicMenu
{
    /// <summary>
    /// Sorted copy of the earned cards; Update reads from it by index, starting at cardsRendered.
    /// </summary>
    List<Card> cardList = new List<Card>();
    public Transform grid;
    public Text promptText;

    /// <summary>
    /// How many list positions have been handed to the grid so far; reset to 0 by ShowMenu.
    /// </summary>
    int cardsRendered;
    public RectTransform contentPanel;
    private void Update()
    {
        //  if menu is showing
        if (gameObject.activeInHierarchy)
        {
            //  if info showing
            if (MenuControl.Instance.infoMenu.gameObject.activeInHierarchy && Input.GetMouseButtonUp(0))
            {
                MenuControl.Instance.infoMenu.HideMenu();
                MenuControl.Instance.PlaySound("DropCard");
            }

            //  viewport height vs placement of current 'page'
            if (Mathf.CeilToInt(cardsRendered / 3f) * 312f + 60f - 900f <= contentPanel.anchoredPosition.y)
            {
                //  render 24 more cards
                for (int rendered = 0; rendered < 24; rendered++)
                {
                    // The last batch can be short, so positions past the end of the list are
                    // skipped.
                    if (cardList.Count > rendered + cardsRendered)
                    {
                        Card card = cardList[rendered + cardsRendered];

                        // Each card sits under an empty RectTransform placeholder, so the grid
                        // lays out the placeholder while the card keeps its own 0.9 scale.
                        GameObject placeholder = new GameObject();
                        placeholder.transform.parent = grid;
                        placeholder.AddComponent<RectTransform>();
                        placeholder.transform.localScale = Vector3.one;

                        VisibleCard newVisibleCard = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, placeholder.transform);
                        newVisibleCard.RenderCardForMenu(card);
                        newVisibleCard.transform.localScale = Vector3.one * .9f;
                    }
                }

                cardsRendered += 24;
            }
        }
    }
    public override void ShowMenu()
    {
        base.ShowMenu();

        cardList.Clear();
        cardList.AddRange(MenuControl.Instance.specialBorderCards);

        // Type string plus name makes one sort key, so cards group by type and then run
        // alphabetically within each type.
        cardList = cardList.OrderBy(x => MenuControl.Instance.GetCardTypeStringForTags(x.tags) + x.GetCardName()).ToList();

        foreach (Transform child in grid)
        {
            Destroy(child.gameObject);
        }

        cardsRendered = 0;

        // The content is sized for the whole list up front, so the scrollbar is correct before any
        // lazy batch is drawn.
        float height = Mathf.CeilToInt(cardList.Count / 3f) * 312f + 60f;
        contentPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        contentPanel.anchoredPosition = Vector2.zero;

        promptText.text = MenuControl.Instance.GetLocalizedString("BlackBorderPrompt","Special edition cards earned") + ": " + cardList.Count;
    }
    public override void SelectVisibleCard(VisibleCard card)
    {
        string info = "<b>" + card.card.GetCardName() + "</b>\n";
        info = info + card.card.GetDescription();

        MenuControl.Instance.infoMenu.ShowInfo(info);
        MenuControl.Instance.PlaySound("LiftCard");

    }
}
