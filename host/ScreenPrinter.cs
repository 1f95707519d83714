/*
 * Turns the live object tree into a text screen. Scan walks every root and prints each shown menu
 * with its cards, effects, history entries, buttons, sliders and texts. It also records which
 * objects can be addressed by name or by number. Hidden objects and their children are skipped.
 * Each menu that is not the info popup clears the records collected so far, so only the most
 * recently walked menus take input. Cards, Effects and Histories are numbered from 1 in walk
 * order, matching the numbers in the printed lines.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScreenPrinter
{
    public List<string> Lines = new List<string>();
    public List<VisibleCard> Cards = new List<VisibleCard>();
    public List<Component> Effects = new List<Component>();
    public List<CardHistory> Histories = new List<CardHistory>();
    /// <summary>
    /// Maps display name to object. The first registration wins, so a later object with the same
    /// name cannot be reached by name.
    /// </summary>
    public Dictionary<string, GameObject> Names = new Dictionary<string, GameObject>();

    public static ScreenPrinter Scan()
    {
        ScreenPrinter screen = new ScreenPrinter();
        foreach (GameObject root in Engine.Roots.ToArray())
        {
            // Walking starts outside any menu, so objects above the first menu are passed through
            // without being printed.
            screen.Walk(root.transform, false);
        }
        return screen;
    }

    public string Print()
    {
        return string.Join("\n", Lines);
    }

    public GameObject Find(string name)
    {
        GameObject found;
        // Tries an exact match first. Otherwise it returns the first key, in dictionary order,
        // that matches when case is ignored.
        if (Names.TryGetValue(name, out found))
        {
            return found;
        }
        foreach (KeyValuePair<string, GameObject> pair in Names)
        {
            if (string.Equals(pair.Key, name, System.StringComparison.OrdinalIgnoreCase))
            {
                return pair.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Names without the (Clone) suffix are returned as they are. Clones lose every trailing
    /// (Clone) and get the count of earlier siblings with the identical raw name, so three siblings
    /// named VisibleCard(Clone) become VisibleCard0, VisibleCard1 and VisibleCard2.
    /// </summary>
    public static string DisplayName(Transform t)
    {
        string raw = t.gameObject.name;
        if (!raw.EndsWith("(Clone)"))
        {
            return raw;
        }
        string baseName = raw;
        while (baseName.EndsWith("(Clone)"))
        {
            baseName = baseName.Substring(0, baseName.Length - "(Clone)".Length);
        }
        int index = 0;
        if (t.parent != null)
        {
            foreach (Transform sibling in t.parent)
            {
                if (sibling == t)
                {
                    break;
                }
                if (sibling.gameObject.name == raw)
                {
                    index++;
                }
            }
        }
        return baseName + index;
    }

    public static string Clean(string text)
    {
        // Removes anything between < and >, such as rich-text tags, then trims, drops carriage
        // returns and indents continuation lines by four spaces. For example, <b>Fire</b>, a
        // newline and Burn becomes Fire, a newline, four spaces and Burn.
        string plain = Regex.Replace(text ?? "", "<[^>]+>", "").Trim();
        return plain.Replace("\r", "").Replace("\n", "\n    ");
    }

    // The visible texts of menus, for the host to notice those that show and go within one command.
    public static void CollectTexts(Transform t, List<Text> texts)
    {
        if (!Shown(t.gameObject))
        {
            return;
        }
        Text text = t.GetComponent<Text>();
        // Texts that are empty after Clean are left out, but their children are still visited.
        if (text != null && Clean(text.text).Length > 0)
        {
            texts.Add(text);
        }
        foreach (Transform child in t)
        {
            CollectTexts(child, texts);
        }
    }

    // Active and not faded out by a CanvasGroup.
    static bool Shown(GameObject go)
    {
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        return go.activeInHierarchy && (group == null || group.alpha > 0f);
    }

    void Walk(Transform t, bool inMenu)
    {
        GameObject go = t.gameObject;
        if (!Shown(go))
        {
            return;
        }
        string name = DisplayName(t);
        if (go.GetComponent<BasicMenu>() != null)
        {
            Lines.Add("== " + name + " ==");
            inMenu = true;
            // a menu covers the ones drawn before it: only its own objects take taps (the info popup covers nothing)
            if (go.GetComponent<InfoMenu>() == null)
            {
                Names.Clear();
                Cards.Clear();
                Effects.Clear();
                Histories.Clear();
            }
        }
        // When Describe returns false, the object was printed as one item and its children are not
        // walked.
        if (inMenu && !Describe(go, name))
        {
            return;
        }
        foreach (Transform child in t)
        {
            Walk(child, inMenu);
        }
    }

    bool Describe(GameObject go, string name)
    {
        VisibleCard card = go.GetComponent<VisibleCard>();
        if (card != null)
        {
            Cards.Add(card);
            // Costs print as mana/actions. The description is folded back onto one line by undoing
            // Clean's line indent.
            string line = "card " + Cards.Count + ": " + Clean(card.nameText.text) + " (" + card.manaCostText.text + "/" + card.actionCostText.text + ") " + Clean(card.descriptionText.text).Replace("\n    ", " ");
            if (card.highlight != null && card.highlight.activeSelf)
            {
                line += " [highlighted]";
            }
            Lines.Add(line);
            return false;
        }
        VisibleEffect effect = go.GetComponent<VisibleEffect>();
        if (effect != null)
        {
            Effects.Add(effect);
            string charges = effect.chargesText.text;
            // A bare count gets an x prefix, so 3 prints as x3, while +2 stays as it is. An empty
            // count leaves a trailing space, which TrimEnd removes.
            if (charges.Length > 0 && !charges.StartsWith("+"))
            {
                charges = "x" + charges;
            }
            Lines.Add(("effect " + Effects.Count + ": " + Clean(effect.nameText.text) + " " + charges).TrimEnd());
            return false;
        }
        VisibleEnhancer enhancer = go.GetComponent<VisibleEnhancer>();
        if (enhancer != null)
        {
            // Enhancers share the effect list and its numbering with effects.
            Effects.Add(enhancer);
            Lines.Add("effect " + Effects.Count + ": " + Clean(enhancer.nameText.text) + " - " + Clean(enhancer.descriptionText.text).Replace("\n    ", " "));
            return false;
        }
        CardHistory history = go.GetComponent<CardHistory>();
        if (history != null)
        {
            Histories.Add(history);
            Lines.Add("history " + Histories.Count + ": " + HistoryText(history));
            return false;
        }
        VisibleEnemyCard enemyCard = go.GetComponent<VisibleEnemyCard>();
        if (enemyCard != null)
        {
            Lines.Add(enemyCard.cardBack.activeSelf ? "enemy card (hidden)" : "enemy card: " + Clean(enemyCard.nameText.text));
            return false;
        }

        // Buttons, dropdowns and other pointer targets are printed and registered; ContentPanel is
        // registered without a line. The chain ends there, so a slider or text on the same object
        // is still printed below.
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            Lines.Add("[" + name + "]" + (button.interactable ? "" : " (disabled)") + Label(go));
            Register(name, go);
        }
        else if (go.GetComponent<TMPro.TMP_Dropdown>() != null)
        {
            TMPro.TMP_Dropdown dropdown = go.GetComponent<TMPro.TMP_Dropdown>();
            Lines.Add("[" + name + "]" + (dropdown.interactable ? "" : " (disabled)") + " value " + dropdown.value);
            Register(name, go);
        }
        else if (IsPointerTarget(go))
        {
            Lines.Add("<" + name + ">");
            Register(name, go);
        }
        else if (name == "ContentPanel")
        {
            Register(name, go);
        }
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            Lines.Add(name + ": " + slider.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        }
        Text text = go.GetComponent<Text>();
        // A button's Label child is skipped because Label has already put its text on the button's
        // line.
        if (text != null && go.name == "Label" && go.transform.parent.GetComponent<Button>() != null)
        {
            return true;
        }
        if (text != null && !string.IsNullOrEmpty(Clean(text.text)))
        {
            Lines.Add(name + ": " + Clean(text.text));
            Register(name, go);
        }
        return true;
    }

    static string Label(GameObject go)
    {
        string label = "";
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.name == "Selected" && child.gameObject.activeSelf)
            {
                label += " (selected)";
            }
            Text text = child.GetComponent<Text>();
            if (child.gameObject.name == "Label" && text != null && child.gameObject.activeSelf && Clean(text.text).Length > 0)
            {
                // The caption goes in front of any selection note, so the result reads as the name
                // followed by (selected), whichever child comes first.
                label = " " + Clean(text.text) + label;
            }
        }
        return label;
    }

    void Register(string name, GameObject go)
    {
        if (!Names.ContainsKey(name))
        {
            Names[name] = go;
        }
    }

    static string HistoryText(CardHistory history)
    {
        // Entries whose player is the battle's player read as you, and any other owner reads as
        // enemy. A missing card prints as ?.
        string who = history.player == MenuControl.Instance.battleMenu.player ? "you" : "enemy";
        string what = history.played ? " played " : " discarded ";
        return who + what + (history.card != null ? Clean(history.card.GetCardName()) : "?");
    }

    public static bool IsPointerTarget(GameObject go)
    {
        // True when any MonoBehaviour on the object handles pointer down, up or click.
        foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
        {
            if (behaviour is IPointerDownHandler || behaviour is IPointerUpHandler || behaviour is IPointerClickHandler)
            {
                return true;
            }
        }
        return false;
    }
}
