/*
 * Base for random events. Every subclass shares one localized name, sprite and long description
 * taken from the adventure menu, instead of its own fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItemRandomEvent : AdventureItem
{
    public override string GetName()
    {
        // The localisation key is fixed, and the fallback is the first of the adventure menu's
        // random event names.
        return MenuControl.Instance.GetLocalizedString("Random EventAdventureItemName", MenuControl.Instance.adventureMenu.randomEventNames[0]);
    }

    public override Sprite GetSprite()
    {
        return MenuControl.Instance.adventureMenu.randomEventSprite;
    }

    public override string GetLongDescription()
    {
        return MenuControl.Instance.GetLocalizedString("Random EventAdventureItemLongDescription", "Anything may happen on this journey, just try your luck!");
    }
}
