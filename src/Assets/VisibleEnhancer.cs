/*
 * Renders an effect's name, description and art, and reports press and release to the nearest
 * BasicMenu at or above it. SingleEffectsMenu answers these by showing and hiding the effect's
 * info.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VisibleEnhancer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Effect effect;
    public Text nameText;
    public Text descriptionText;
    public Image effectImage;

    public void RenderEffect(Effect effect)
    {
        this.effect = effect;
        nameText.text = effect.GetCardName();
        descriptionText.text = effect.GetDescription();
        effectImage.sprite = effect.sprite;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        GetComponentInParent<BasicMenu>().SelectVisibleEnhancer(this);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GetComponentInParent<BasicMenu>().DeSelectVisibleEnhancer(this);
    }
}
