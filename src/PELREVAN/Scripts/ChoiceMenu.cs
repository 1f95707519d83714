/*
 * Shows a set of cards, lets the player highlight one, and passes the chosen card to a
 * caller-supplied callback. ShowGenericUpTo3Choices stores the title, cards and callback, then
 * calls ShowMenu to draw the cards with the confirm button disabled. A click records the card's
 * index, highlights only that card, shows its info and enables confirm. ConfirmCard runs the
 * callback on the chosen card, removes an item from the adventure menu, and returns to the
 * adventure menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoiceMenu : BasicMenu
{
    public Text titleText;
    public Button confirmButton;
    public Transform holder;
    /// <summary>
    /// Index into both cards and visibleCards, which are built in the same order; -1 means nothing
    /// is chosen yet.
    /// </summary>
    public int selectedCardIndex;
    public List<VisibleCard> visibleCards = new List<VisibleCard>();
    public List<Card> cards = new List<Card>();

    public System.Action<Card> confirmAction;
    bool levelUp;

    public override void ShowMenu()
    {
        base.ShowMenu();
        // Confirm stays disabled until a click sets a valid index, so ConfirmCard never reads
        // cards[-1].
        confirmButton.interactable = false;
        selectedCardIndex = -1;
        foreach (Transform child in holder)
            {
                Destroy(child.gameObject);
            }
        visibleCards.Clear();

        foreach (Card card in cards)
        {
            VisibleCard newVisibleCard = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, holder);
            newVisibleCard.RenderCardForMenu(card);
            visibleCards.Add(newVisibleCard);
        }

    }

    public void ShowGenericUpTo3Choices(string titleString, List<Card> cardsToShow, System.Action<Card> finalAction)
    {
        levelUp = false;
        titleText.text = titleString;
        cards.Clear();
        cards.AddRange(cardsToShow);
        confirmAction = finalAction;

        ShowMenu();
    }

    public override void ClickVisibleCard(VisibleCard card)
    {
        // IndexOf on the shown list gives the matching position in cards, because ShowMenu drew
        // one visible card per entry in order.
        selectedCardIndex = visibleCards.IndexOf(card);

        string info = "<b>" + card.card.GetCardName() + "</b>\n";
        info = info + card.card.GetDescription();
        MenuControl.Instance.infoMenu.ShowInfo(info);

        for (int index = 0; index < visibleCards.Count; index++)
        {
            VisibleCard temp = visibleCards[index];
            if (index == selectedCardIndex)
            {
                temp.ShowHighlight();
            }
            else
            {
                temp.StopHighlight();
            }
        }
        confirmButton.interactable = true;
        MenuControl.Instance.PlaySound("LiftCard");
    }

    public void ConfirmCard()
    {
        MenuControl.Instance.infoMenu.HideMenu();
        // The callback runs before the adventure menu item is removed and before the adventure
        // menu is shown again.
        confirmAction(cards[selectedCardIndex]);
        MenuControl.Instance.adventureMenu.RemoveItem();
        HideMenu();
        MenuControl.Instance.adventureMenu.ShowMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
    }
}
