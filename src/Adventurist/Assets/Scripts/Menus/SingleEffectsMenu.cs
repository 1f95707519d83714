/*
 * Offers a single effect with a prompt and hands it to a caller-supplied callback once the player
 * accepts it. ShowGenericChoices stores the effect and the callback, replaces the holder's
 * children with one rendered VisibleEnhancer and opens the menu. AcceptEffect then closes it, runs
 * the callback, removes the current adventure item and reopens the adventure menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SingleEffectsMenu : BasicMenu
{
    public Text promptText;
    public Transform effectHolder;
    public VisibleEnhancer visibleEnhancerPrefab;

    /// <summary>
    /// Both fields are set by ShowGenericChoices and read by AcceptEffect, so AcceptEffect must
    /// come after a ShowGenericChoices call.
    /// </summary>
    Effect effect;
    Action<Effect> action;

    public void ShowGenericChoices(string prompt, Effect effect, Action<Effect> action)
    {
        this.effect = effect;
        this.action = action;

        promptText.text = prompt;
        foreach (Transform child in effectHolder)
        {
            Destroy(child.gameObject);
        }
        VisibleEnhancer visibleEnhancer = Instantiate(visibleEnhancerPrefab, effectHolder);
        visibleEnhancer.RenderEffect(effect);

        ShowMenu();
    }

    public void AcceptEffect()
    {
        HideMenu();
        MenuControl.Instance.PlaySound("ButtonClick");
        action(effect);
        MenuControl.Instance.adventureMenu.RemoveItem();
        MenuControl.Instance.adventureMenu.ShowMenu();
    }

    public override void SelectVisibleEnhancer(VisibleEnhancer enhancer)
    {
        MenuControl.Instance.infoMenu.ShowInfo("<b>" + enhancer.effect.GetCardName() + "</b>\n" + enhancer.effect.GetDescription());
    }

    public override void DeSelectVisibleEnhancer(VisibleEnhancer enhancer)
    {
        MenuControl.Instance.infoMenu.HideMenu();
    }
}
