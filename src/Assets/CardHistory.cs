/*
 * One entry in the card history. RenderCard shows a card's image, its tag color and one of four
 * indicators for who acted and whether the card was played or discarded. Pressing the entry shows
 * a bold localized header such as "You played: name" followed by the description, and releasing
 * hides it. player and played must be set before RenderCard runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CardHistory : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image cardBGImage;
    public Image cardImage;
    public Card card;
    public Player player;
    public bool played;
    public GameObject playerPlayedIndicator;
    public GameObject playerDiscardedIndicator;
    public GameObject enemyPlayedIndicator;
    public GameObject enemyDiscardedIndicator;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The header chooses "You" or "Enemy" by comparing player with the battle's player, and
        // "played" or "discarded" from the played flag.
        string showDescription = "<b>" + (player == MenuControl.Instance.battleMenu.player ? MenuControl.Instance.GetLocalizedString("You") : MenuControl.Instance.GetLocalizedString("Enemy")) + " " + (played ? MenuControl.Instance.GetLocalizedString("played") + ": " : MenuControl.Instance.GetLocalizedString("discarded") + ": ") + card.GetCardName() + "</b>\n";
        showDescription += card.GetDescription();
        MenuControl.Instance.infoMenu.ShowInfo(showDescription, 0);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }

    public void RenderCard(Card cardToShow)
    {
        card = cardToShow;
        cardImage.sprite = card.sprite;
        cardBGImage.color = MenuControl.Instance.GetColorForTags(card.tags);

        // Exactly one indicator is active, picked from the two yes-or-no facts: is it the battle's
        // player, and was the card played.
        playerPlayedIndicator.SetActive(player == MenuControl.Instance.battleMenu.player && played);
        playerDiscardedIndicator.SetActive(player == MenuControl.Instance.battleMenu.player && !played);
        enemyPlayedIndicator.SetActive(player != MenuControl.Instance.battleMenu.player && played);
        enemyDiscardedIndicator.SetActive(player != MenuControl.Instance.battleMenu.player && !played);
    }
}
