/*
 * Shows a prompt with an optional card, one or two option buttons and an optional decline.
 * ShowCustomChoices stores the card, callbacks and finish flags in fields. Picking an option hides
 * the menu, runs its callback with that card, and then Finish may remove the current adventure
 * item and reopen the map. Decline instead skips the item and returns to the map, and
 * ShowGenericChoices is the single-option "Accept" form.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SingleChoiceMenu : BasicMenu
{
    public Text promptText;
    public Transform cardHolder;
    public Button option1Button;
    public Button option2Button;
    public Button declineButton;

    /// <summary>
    /// Kept until a button is pressed; a later Show call replaces them, so only the latest choice
    /// is live.
    /// </summary>
    Card card;
    Action<Card> action1;
    Action<Card> action2;
    bool removeItem;
    bool returnToMap;

    public void ShowGenericChoices(string prompt, Card card, Action<Card> action, bool canDecline, bool removeItem, bool returnToMap)
    {
        ShowCustomChoices(prompt, card, action, null, MenuControl.Instance.GetLocalizedString("Accept", "Accept"), null, canDecline, removeItem, returnToMap);
    }

    public void ShowCustomChoices(string prompt, Card card, Action<Card> action1, Action<Card> action2, string option1Text, string option2Text, bool canDecline, bool removeItem, bool returnToMap)
    {
        this.card = card;
        this.action1 = action1;
        this.action2 = action2;
        this.removeItem = removeItem;
        this.returnToMap = returnToMap;

        ShowMenu();

        promptText.text = prompt;
        foreach (Transform child in cardHolder)
        {
            Destroy(child.gameObject);
        }
        if (card != null)
        {
            VisibleCard visibleCard = Instantiate(MenuControl.Instance.battleMenu.visibleCardPrefab, cardHolder);
            visibleCard.RenderCardForMenu(card);
        }

        option1Button.GetComponentInChildren<Text>().text = option1Text;
        // The second option only appears when it has a callback.
        option2Button.gameObject.SetActive(action2 != null);
        if (action2 != null)
        {
            option2Button.GetComponentInChildren<Text>().text = option2Text;
        }
        declineButton.gameObject.SetActive(canDecline);
    }

    public void ChooseOption1()
    {
        Choose(action1);
    }

    public void ChooseOption2()
    {
        Choose(action2);
    }

    void Choose(Action<Card> action)
    {
        // Hiding comes before the callback, so a callback that opens this menu again leaves it
        // visible; Finish then reads the flags stored by that newer call.
        HideMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
        action(card);
        Finish();
    }

    public void Decline()
    {
        HideMenu();
        // Decline ignores the removeItem and returnToMap flags and always skips the item and
        // reopens the map.
        MenuControl.Instance.adventureMenu.SkipCurrentItem();
        MenuControl.Instance.adventureMenu.ShowMenu();
    }

    void Finish()
    {
        if (removeItem)
        {
            MenuControl.Instance.adventureMenu.RemoveItem();
        }
        if (returnToMap)
        {
            MenuControl.Instance.adventureMenu.ShowMenu();
        }
    }

    public override void SelectVisibleCard(VisibleCard card)
    {
        // Shows the hovered card's name and description in the shared info panel while it is held;
        // DeSelectVisibleCard hides the panel again.
        MenuControl.Instance.infoMenu.ShowInfo("<b>" + card.card.GetCardName() + "</b>\n" + card.card.GetDescription());
    }

    public override void DeSelectVisibleCard(VisibleCard card)
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }
}
