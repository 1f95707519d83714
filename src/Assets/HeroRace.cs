/*
 * Designer-set data for a hero race: bonus HP and mana, starting cards and a localized name and
 * description.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroRace : MonoBehaviour
{
    public string uniqueID;
    public List<string> raceNames = new List<string>();
    public List<string> descriptions = new List<string>();
    public Sprite sprite;
    public int bonusHP;
    public int bonusMana;
    public List<Card> startingCards = new List<Card>();

    /// <summary>
    /// Keyed by uniqueID plus a suffix, with the first list entry as the default, so each list
    /// needs at least one entry.
    /// </summary>
    public string GetName()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "RaceName", raceNames[0]);
    }

    public string GetDescription()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "RaceDescription", descriptions[0].Replace("\\n", "\n"));
    }
}
