/*
 * Turns typed text commands into simulated pointer input and advances the game. Run splits a line
 * into words and dispatches on the first one. Tap, hold, drag and scroll look up their target in a
 * fresh ScreenPrinter scan, set the mouse state through Input, and call the pointer handlers on
 * the target's components directly. Each then runs GameHost until idle so the next screen is
 * settled. The only state kept between commands is the held object: hold sets it, release clears
 * it, and every new press or drag releases it first.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// A drag ends this far above or below the hand panel, not the card.
    /// </summary>
    public const float DragDistance = 400f;
    // A tap on a dropdown picks its next option, as opening it and choosing would. The stand-in dropdown
    // keeps no option list; the game's one dropdown (HeroMenu's game mode: 0 normal, 1 daily challenge) has two.
    public const int DropdownOptions = 2;
    // A scroll moves a scroll view's content by the height of its window, as BlackBorderCardsMenu's Update reckons it.
    public const float ScrollHeight = 900f;

    /// <summary>
    /// The object pressed by hold and not yet released. At most one object is held at a time.
    /// </summary>
    static GameObject held;

    public static void Reset()
    {
        held = null;
        // Also lifts the mouse button, so a press left from a hold does not carry over.
        Input.SetMouseButton(false);
    }

    // Returns null when the command ran (the caller prints the screen), else a message.
    public static string Run(string line)
    {
        // Splits on spaces and tabs and drops empty entries. Blank lines yield no words, and
        // repeated spaces do not create empty words.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return null;
        }
        // Only the command word is lower-cased. The direction words for drag and scroll are
        // compared as written, so they must be lowercase.
        string command = words[0].ToLowerInvariant();
        if (command == "look")
        {
            return null;
        }
        if (command == "quit")
        {
            GameHost.Quit = true;
            // Returns an empty message rather than null, so quit does not count as a command that
            // ran.
            return "";
        }
        if (command == "wait")
        {
            float seconds;
            // Parses with the invariant culture, so "0.5" reads the same under any system locale.
            // Exactly one argument is allowed.
            if (words.Length != 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
            {
                return "Usage: wait SECONDS";
            }
            GameHost.RunFor(seconds);
            return null;
        }
        if (command == "tap" || command == "hold")
        {
            if (words.Length < 2)
            {
                return "Usage: " + command + " NAME | " + command + " card N";
            }
            return Press(words, command == "tap");
        }
        if (command == "release")
        {
            return Release();
        }
        if (command == "drag")
        {
            return Drag(words);
        }
        if (command == "scroll")
        {
            return Scroll(words);
        }
        return "Unknown command: " + line + " (commands: look, tap, hold, release, drag card N up|down, scroll down|up, wait S, quit)";
    }

    static GameObject FindTarget(string[] words, ScreenPrinter screen, out string error)
    {
        error = null;
        string kind = words[1].ToLowerInvariant();
        int number;
        // The numbered form needs exactly three words and counts from 1. For example, "tap card 2"
        // resolves to screen.Cards[1]. Any other shape falls through to lookup by name.
        if (words.Length == 3 && (kind == "card" || kind == "effect" || kind == "history") && int.TryParse(words[2], out number))
        {
            int count = kind == "card" ? screen.Cards.Count : kind == "effect" ? screen.Effects.Count : screen.Histories.Count;
            if (number < 1 || number > count)
            {
                error = "No " + kind + " " + number + " on screen.";
                return null;
            }
            if (kind == "card")
            {
                return screen.Cards[number - 1].gameObject;
            }
            if (kind == "effect")
            {
                return screen.Effects[number - 1].gameObject;
            }
            return screen.Histories[number - 1].gameObject;
        }
        // Everything after the command forms the name, joined with single spaces. "tap Confirm
        // Item Button" searches for "Confirm Item Button".
        string name = string.Join(" ", words, 1, words.Length - 1);
        GameObject found = screen.Find(name);
        if (found == null)
        {
            error = "No visible object named " + name + ".";
            return null;
        }
        // Walks from the found object up through its parents and returns the first one that can
        // take a press. Naming a child text such as Item0Name therefore presses its parent Item0
        // button.
        for (Transform t = found.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<Button>() != null || t.GetComponent<TMPro.TMP_Dropdown>() != null || ScreenPrinter.IsPointerTarget(t.gameObject))
            {
                return t.gameObject;
            }
        }
        error = name + " does not respond to taps.";
        return null;
    }

    static string Press(string[] words, bool tap)
    {
        // Checked before scanning, so a blocked press neither changes the mouse state nor releases
        // a held object.
        if (GameHost.InputBlocked())
        {
            return "Input is blocked; nothing happens.";
        }
        string error;
        GameObject target = FindTarget(words, ScreenPrinter.Scan(), out error);
        if (target == null)
        {
            return error;
        }
        // Lets go of any held object first. The message Release returns when nothing is held is
        // ignored here.
        Release();
        Input.SetMousePosition(target.transform.position);
        Input.SetMouseButton(true);
        SendDown(target);
        if (!tap)
        {
            held = target;
            GameHost.RunUntilIdle();
            return null;
        }
        // One frame passes with the button down, so code that polls the mouse sees the press
        // before the release.
        GameHost.Frame();
        Input.SetMouseButton(false);
        SendUp(target);
        // The click is sent only if the target is still active after pointer-up. A pointer-up
        // handler that hides the target therefore cancels the click.
        if (target.activeInHierarchy)
        {
            SendClick(target);
        }
        GameHost.RunUntilIdle();
        return null;
    }

    static string Release()
    {
        if (held == null)
        {
            return "Nothing is held.";
        }
        GameObject target = held;
        // The field is cleared before the handlers run, so a handler that starts a new press still
        // finds nothing held.
        held = null;
        Input.SetMouseButton(false);
        SendUp(target);
        GameHost.RunUntilIdle();
        return null;
    }

    static string Drag(string[] words)
    {
        int number;
        // The command must be exactly "drag card N up" or "drag card N down".
        if (words.Length != 4 || words[1].ToLowerInvariant() != "card" || !int.TryParse(words[2], out number) || (words[3] != "up" && words[3] != "down"))
        {
            return "Usage: drag card N up|down";
        }
        if (GameHost.InputBlocked())
        {
            return "Input is blocked; nothing happens.";
        }
        ScreenPrinter screen = ScreenPrinter.Scan();
        if (number < 1 || number > screen.Cards.Count)
        {
            return "No card " + number + " on screen.";
        }
        BattleMenu battle = MenuControl.Instance.battleMenu;
        VisibleCard card = screen.Cards[number - 1];
        // Only cards in the hand can be dragged, even though the numbering covers every card on
        // screen.
        if (!battle.visibleCardsInHand.Contains(card))
        {
            return "Card " + number + " is not in your hand.";
        }
        Release();
        Vector3 start = card.transform.position;
        Input.SetMousePosition(start);
        Input.SetMouseButton(true);
        SendDown(card.gameObject);
        // One frame after the press and another after the move let drag code observe each stage
        // before the release. No click is sent.
        GameHost.Frame();
        // The end height is measured from the hand panel. If its y is 100, "up" ends at 500 and
        // "down" at -300, while x and z stay at the card's start.
        float y = battle.handPanel.position.y + (words[3] == "up" ? DragDistance : -DragDistance);
        Input.SetMousePosition(new Vector3(start.x, y, start.z));
        GameHost.Frame();
        Input.SetMouseButton(false);
        SendUp(card.gameObject);
        GameHost.RunUntilIdle();
        return null;
    }

    static string Scroll(string[] words)
    {
        if (words.Length != 2 || (words[1] != "down" && words[1] != "up"))
        {
            return "Usage: scroll down|up";
        }
        if (GameHost.InputBlocked())
        {
            return "Input is blocked; nothing happens.";
        }
        // Acts only on the object named ContentPanel that the scan's Find returns.
        GameObject found = ScreenPrinter.Scan().Find("ContentPanel");
        if (found == null)
        {
            return "Nothing to scroll here.";
        }
        RectTransform content = found.GetComponent<RectTransform>();
        // "down" raises the content's y by one window height, which moves the content up to show
        // what lies below.
        float y = content.anchoredPosition.y + (words[1] == "down" ? ScrollHeight : -ScrollHeight);
        // Keeps y between 0 and content height minus 900. With a content height of 2000, two
        // scrolls down give 900 and then 1100 instead of 1800. Content no taller than 900 cannot
        // scroll at all.
        y = Math.Clamp(y, 0f, Math.Max(0f, content.rect.height - ScrollHeight));
        content.anchoredPosition = new Vector2(content.anchoredPosition.x, y);
        GameHost.RunUntilIdle();
        return null;
    }

    static void SendDown(GameObject target)
    {
        Send<IPointerDownHandler>(target, handler => handler.OnPointerDown(new PointerEventData()));
    }

    static void SendUp(GameObject target)
    {
        Send<IPointerUpHandler>(target, handler => handler.OnPointerUp(new PointerEventData()));
    }

    static void Send<T>(GameObject target, Action<T> send) where T : class
    {
        // Only components on the target itself receive the event, not those on its children. Each
        // handler runs in its own guard, so one that throws does not stop the rest.
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            T handler = behaviour as T;
            if (handler != null)
            {
                Safely(() => send(handler));
            }
        }
    }

    static void SendClick(GameObject target)
    {
        Send<IPointerClickHandler>(target, handler => handler.OnPointerClick(new PointerEventData()));
        Button button = target.GetComponent<Button>();
        // The button's onClick is invoked only while it is both interactable and enabled.
        if (button != null && button.interactable && button.enabled)
        {
            Safely(() => button.onClick.Invoke());
        }
        TMPro.TMP_Dropdown dropdown = target.GetComponent<TMPro.TMP_Dropdown>();
        if (dropdown != null && dropdown.interactable && dropdown.enabled)
        {
            // Advances the dropdown to its next option and wraps back to the first, so 0 goes to 1
            // and 1 goes back to 0.
            dropdown.value = (dropdown.value + 1) % DropdownOptions;
        }
    }

    static void Safely(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // The exception is logged and swallowed, so the command carries on and the game still
            // runs until idle.
            Debug.LogError(e);
        }
    }
}
