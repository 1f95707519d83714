using System;
using System.IO;
using UnityEngine;
using Xunit;

// Drives the game through the host as a player would: a fresh data folder, the loading scene, typed commands.
// A test fails when the game logs an error.
static class GameDriver
{
    static StringWriter log = new StringWriter();

    public static string Start(bool freshData = true)
    {
        if (freshData)
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "adventurist-tests", Guid.NewGuid().ToString()));
        }
        Console.SetError(log = new StringWriter());
        Engine.Reset();
        GameHost.Start();
        AssertNoError();
        return GameHost.Look();
    }

    public static string Do(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
        {
            screen = GameHost.Execute(command);
            AssertNoError();
        }
        return screen;
    }

    // Drags the first card of that name on screen up, as a player plays it.
    public static string Play(string cardName)
    {
        return Do("drag card " + (ScreenPrinter.Scan().Cards.FindIndex(c => c.card.GetCardName() == cardName) + 1) + " up");
    }

    static void AssertNoError()
    {
        string text = "\n" + log;
        int at = text.IndexOf("\nError: ");
        if (at >= 0)
        {
            Assert.Fail("The game logged an error:" + text.Substring(at));
        }
    }

    // From the main menu to the first area's map, with a fixed seed.
    public static string StartRun(int race = 0, int heroClass = 0, int path = 0)
    {
        Do("tap StartNewGameButton");
        if (MenuControl.Instance.introMenu.gameObject.activeInHierarchy)
        {
            Do("tap RenderNextSceneButton", "tap RenderNextSceneButton", "tap RenderNextSceneButton");
        }
        Do("tap Race" + race, "tap Class" + heroClass, "tap Path" + path, "tap StartButton");
        MenuControl.Instance.heroMenu.seed = 1;
        return Do("tap Area0");
    }
}
