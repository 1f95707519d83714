/*
 * Base for every menu panel: showing and hiding switch the whole GameObject on and off. The card
 * and enhancer hooks are empty, so a subclass overrides only the interactions it handles, and
 * CloseMenu goes through the virtual HideMenu so those overrides still apply.
 */
using UnityEngine;

public class BasicMenu : MonoBehaviour
{
    public virtual void ShowMenu()
    {
        gameObject.SetActive(true);
    }

    public virtual void HideMenu()
    {
        gameObject.SetActive(false);
    }

    public void CloseMenu()
    {
        HideMenu();
    }

    public virtual void SelectVisibleCard(VisibleCard card)
    {
    }

    public virtual void DeSelectVisibleCard(VisibleCard card)
    {
    }

    public virtual void ClickVisibleCard(VisibleCard card)
    {
    }

    public virtual void SelectVisibleEnhancer(VisibleEnhancer enhancer)
    {
    }

    public virtual void DeSelectVisibleEnhancer(VisibleEnhancer enhancer)
    {
    }
}
