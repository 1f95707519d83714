/*
 * Designer-set data for a hero class: base stats, per-level gains, card pools, and effects and
 * skills with accompanying level lists, plus a localized name and description.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroClass : MonoBehaviour
{
    public string uniqueID;
    public List<string> classNames = new List<string>();
    public List<string> descriptions = new List<string>();
    public Sprite sprite;
    public int maxHP;
    public int initialMana;
    public int initialActions;
    public int initialCardsDrawnPerTurn;
    public int levelHPGained;
    public int levelManaGained;
    public List<int> actionsGainedAtLevels = new List<int>();
    public List<int> drawsGainedAtLevels = new List<int>();
    public List<Card> startingCards = new List<Card>();
    public List<Card> classCards = new List<Card>();
    public List<Card> levelCards = new List<Card>();
    public List<Effect> levelEffects = new List<Effect>();
    public List<int> levelEffectLevels = new List<int>();
    public List<Skill> skills = new List<Skill>();
    public List<int> skillLevels = new List<int>();

    /// <summary>
    /// Both getters use uniqueID plus a suffix as the key and the first list entry as the default,
    /// so classNames and descriptions each need at least one entry. The description also turns
    /// literal backslash-n into line breaks.
    /// </summary>
    public string GetName()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "ClassName", classNames[0]);
    }

    public string GetDescription()
    {
        return MenuControl.Instance.GetLocalizedString(uniqueID + "ClassDescription", descriptions[0].Replace("\\n", "\n"));
    }
}
