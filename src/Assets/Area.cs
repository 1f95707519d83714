/*
 * Holds one area's data: its localized name and description, sprite, ambient clip, effects applied
 * to each side, and pools of enemy and boss encounters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Area : MonoBehaviour
{
    public string uniqueID;
    public List<string> areaNames = new List<string>();
    public List<string> descriptions = new List<string>();
    public Sprite sprite;
    public AudioClip ambientClip;

    public List<Effect> effectsOnPlayer = new List<Effect>();
    public List<Effect> effectsOnEnemy = new List<Effect>();

    public List<AdventureItemEncounter> enemies = new List<AdventureItemEncounter>();
    public List<AdventureItemEncounter> bosses = new List<AdventureItemEncounter>();

    public string GetName()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AreaName", areaNames[0]);
    }

    public string GetDescription()
    {
        // Literal backslash-n sequences in the default description become real line breaks.
        return MenuControl.Instance.GetLocalizedString(uniqueID + "AreaDescription", descriptions[0].Replace("\\n", "\n"));
    }

    public AdventureItemEncounter GetBoss()
    {
        // Bosses are indexed by areasVisited minus one, so areasVisited 1 uses bosses[0]. The list
        // needs an entry for every area count reached.
        return bosses[MenuControl.Instance.areaMenu.areasVisited - 1];
    }
}
