/*
 * UI view of a card that forwards pointer down, up and click to the nearest BasicMenu at or above
 * it, unless disableInteraction is set. Render fills in the name, description, costs, art and a
 * tag-based background colour. RenderCard shows the card's current costs, while RenderCardForMenu
 * shows its initial costs. The highlight is toggled separately.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VisibleCard : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Card card;
    public bool disableInteraction;
    public Text nameText;
    public Text descriptionText;
    public Text manaCostText;
    public Text actionCostText;
    public Image cardImage;
    public Image cardBGImage;
    public GameObject highlight;

    public void RenderCard(Card card)
    {
        Render(card, card.GetManaCost(), card.GetActionCost());
    }

    public void RenderCardForMenu(Card card)
    {
        Render(card, card.initialManaCost, card.initialActionCost);
    }

    void Render(Card card, int manaCost, int actionCost)
    {
        this.card = card;
        nameText.text = card.GetCardName();
        descriptionText.text = card.GetDescription();
        manaCostText.text = manaCost.ToString();
        actionCostText.text = actionCost.ToString();
        cardImage.sprite = card.sprite;
        cardBGImage.color = MenuControl.Instance.GetColorForTags(card.tags);
    }

    public void ShowHighlight()
    {
        highlight.SetActive(true);
    }

    public void StopHighlight()
    {
        highlight.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!disableInteraction)
        {
            // The menu is looked up on every event, so a card moved under another menu reports to
            // that menu.
            GetComponentInParent<BasicMenu>().SelectVisibleCard(this);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!disableInteraction)
        {
            GetComponentInParent<BasicMenu>().DeSelectVisibleCard(this);
        }
    }

    /// <summary>
    /// Unity's event system sends the click after pointer up on the same object, so a menu sees
    /// select, then deselect, then click.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!disableInteraction)
        {
            GetComponentInParent<BasicMenu>().ClickVisibleCard(this);
        }
    }
}
