/*
 * Gives a localized name and description, keyed by uniqueID plus a suffix, with the first list
 * entry passed as the default. Literal backslash-n in descriptions becomes a line break, and an
 * empty descriptions list gives an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectibleItem : MonoBehaviour
{
    public string uniqueID;
    public List<string> cardNames = new List<string>();
    public List<string> descriptions = new List<string>();
    public Sprite sprite;

    public string GetCardName()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "CardName", cardNames[0]);
    }

    public string GetDescription()
    {
        if (descriptions.Count > 0)
        {
            return MenuControl.Instance.GetLocalizedString(uniqueID + "CardDescription", descriptions[0].Replace("\\n", "\n"));
        }
        return "";
    }
}
