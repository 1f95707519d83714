/*
 * Icon for an active effect that reports press and release to the battle menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VisibleEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Effect effect;
    public Text nameText;
    public Text chargesText;
    public Image effectImage;

    public void RenderEffect(Effect effect, int stackedCount)
    {
        this.effect = effect;
        nameText.text = effect.GetCardName();
        // Positive charges show as a number; otherwise a positive stackedCount shows as "+n" (0
        // charges and stackedCount 2 give "+2"), and if neither is positive the text is left
        // empty.
        chargesText.text = effect.charges > 0 ? effect.charges.ToString() : (stackedCount > 0 ? "+" + stackedCount : "");
        effectImage.sprite = effect.sprite;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        MenuControl.Instance.battleMenu.PlayerSelectedEffect(this);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MenuControl.Instance.battleMenu.PlayerDeSelectedEffect(this);
    }
}
