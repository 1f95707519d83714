/*
 * Designer-set data for a hero path: its card pool, starting cards, starting effects and a
 * localized name and description.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroPath : MonoBehaviour
{
    public string uniqueID;
    public List<string> pathNames = new List<string>();
    public List<string> descriptions = new List<string>();
    public Sprite sprite;
    public List<Card> pathCards = new List<Card>();
    public List<Card> startingCards = new List<Card>();
    public List<Effect> startingEffects = new List<Effect>();

    /// <summary>
    /// Keyed by uniqueID plus a suffix, with the first list entry as the default, so each list
    /// needs at least one entry.
    /// </summary>
    public string GetName()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "PathName", pathNames[0]);
    }

    public string GetDescription()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "PathDescription", descriptions[0].Replace("\\n", "\n"));
    }
}
