/*
 * Drives the game one fixed step at a time. Start loads the first scene and steps frames until the
 * engine is idle. Execute runs one text command and reports the resulting screen. Frame advances
 * by 1/30 second and records texts that appear during a command, so Execute can list the ones that
 * vanished before it returned. The before list and the seen map are shared between Execute and
 * Frame, and Execute resets both before each command.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class GameHost
{
    public const float FrameTime = 1f / 30f;
    /// <summary>
    /// Cap in seconds for RunUntilIdle, which is 1800 frames.
    /// </summary>
    public const float MaxWait = 60f;

    public static bool Quit;

    public static void Start()
    {
        Quit = false;
        MenuControl.Instance = null;
        Commands.Reset();
        Scenes.Register();
        // Unsubscribing first keeps a single handler even when Start runs more than once.
        Application.quitting -= OnQuitting;
        Application.quitting += OnQuitting;
        SceneManager.LoadScene(Scenes.Loading);
        RunUntilIdle();
    }

    static void OnQuitting()
    {
        Quit = true;
    }

    public static string Execute(string line)
    {
        // Both are reset before the command, or texts from an earlier command would be reported
        // again.
        seen.Clear();
        before = VisibleTexts();
        string result = Commands.Run(line.Trim());
        if (Quit)
        {
            return "";
        }
        // A non-null result from Commands.Run replaces the screen dump.
        if (result != null)
        {
            return result;
        }
        return Look() + Meanwhile();
    }

    static List<Text> before = new List<Text>();
    static readonly Dictionary<Text, string> seen = new Dictionary<Text, string>();

    // Texts that showed during the command and are gone by its end (damage numbers, "Your turn", "Not enough mana").
    static string Meanwhile()
    {
        List<Text> now = VisibleTexts();
        string lines = "";
        foreach (KeyValuePair<Text, string> pair in seen)
        {
            if (!now.Contains(pair.Key))
            {
                lines += "\n  " + ScreenPrinter.DisplayName(pair.Key.transform) + ": " + ScreenPrinter.Clean(pair.Value);
            }
        }
        return lines.Length > 0 ? "\n-- meanwhile --" + lines : "";
    }

    static List<Text> VisibleTexts()
    {
        List<Text> texts = new List<Text>();
        foreach (GameObject root in Engine.Roots.ToArray())
        {
            ScreenPrinter.CollectTexts(root.transform, texts);
        }
        return texts;
    }

    static void NoteTexts()
    {
        foreach (Text text in VisibleTexts())
        {
            // Only texts absent from the pre-command snapshot are recorded, leaving out those
            // inside cards, enemy cards and the info menu; a later value overwrites an earlier one
            // for the same Text.
            if (!before.Contains(text) && text.GetComponentInParent<VisibleCard>() == null && text.GetComponentInParent<InfoMenu>() == null && text.GetComponentInParent<VisibleEnemyCard>() == null)
            {
                seen[text] = text.text;
            }
        }
    }

    public static string Look()
    {
        return ScreenPrinter.Scan().Print();
    }

    public static bool InputBlocked()
    {
        MenuControl mc = MenuControl.Instance;
        return mc != null && mc.inputBlocker != null && mc.inputBlocker.activeInHierarchy;
    }

    public static void Frame()
    {
        // Exceptions are logged and swallowed, so one failing frame does not end the loop that
        // called it.
        try
        {
            Engine.Frame(FrameTime);
            NoteTexts();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public static void RunFor(float seconds)
    {
        // The small tolerance absorbs float drift in the summed frame time, so 1 second runs 30
        // frames and not a possible 31.
        for (float time = 0; time < seconds - 0.0001f && !Quit; time += FrameTime)
        {
            Frame();
        }
    }

    public static void RunUntilIdle()
    {
        float time = 0;
        // Runs at least one frame, then keeps going while the engine is busy, until MaxWait is
        // reached or a quit arrives.
        do
        {
            Frame();
            time += FrameTime;
        }
        while (Engine.IsBusy && time < MaxWait && !Quit);
    }
}
