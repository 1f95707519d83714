/*
 * Base component for entries on the adventure path. It stores localisation fallbacks, a sprite and
 * an audio clip, and exposes virtual hooks for performing, cleaning up and skipping an item. Each
 * text getter looks up a localized string whose key is uniqueID plus a fixed suffix, and uses the
 * first entry of the matching list as the fallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdventureItem : MonoBehaviour
{
    public string uniqueID;
    public List<string> nameStrings = new List<string>();
    public List<string> shortDescriptions = new List<string>();
    public List<string> longDescriptions = new List<string>();
    public Sprite spriteImage;
    public bool isSkippable = true;
    public AudioClip audioClip;

    public virtual string GetName()
    {
        // Unlike the description getters, this has no empty-list guard, so nameStrings needs at
        // least one entry.
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemName", nameStrings[0]);
    }

    public virtual string GetLongDescription()
    {
        if(longDescriptions.Count > 0)
        {
            // Literal backslash-n sequences in the stored text become real line breaks before the
            // text is used as the fallback. An empty list yields an empty string.
            return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemLongDescription", longDescriptions[0].Replace("\\n", "\n"));
        }
        return "";
    }

    public virtual string GetShortDescription()
    {
        if (shortDescriptions.Count > 0)
        {
            return MenuControl.Instance.GetLocalizedString(uniqueID + "AdventureItemShortDescription", shortDescriptions[0].Replace("\\n", "\n"));
        }
        return "";
    }

    public virtual Sprite GetSprite()
    {
        return spriteImage;
    }

    public virtual Sprite GetDetailSprite()
    {
        return spriteImage;
    }

    /// <summary>
    /// These are empty defaults. index is the item's position in the adventure menu's item list, as
    /// the ambush subclass uses it.
    /// </summary>
    public virtual void PerformItem(int index)
    {

    }

    public virtual void CleanUpItem(int index)
    {

    }

    public virtual void SkipItem(int index)
    {

    }
}
