/*
 * Drives the program's start-up from the loading scene to the main menu, and quitting through
 * Program.Main with a scripted console. Each test gives PERSISTENT_DATA_PATH a new unique
 * directory under the temp path and resets Engine, so no state carries over from other tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Issue 4: the loading scene to the main menu, and quitting.
public class StartTests
{
    [Fact]
    public void TheLoadingSceneFillsItsBarAndOpensTheMainMenuWithoutAHero()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "adventurist-tests", Guid.NewGuid().ToString()));
        Engine.Reset();
        // Clearing the menu singleton and the quit flag lets the loading scene build the menus
        // afresh.
        MenuControl.Instance = null;
        GameHost.Quit = false;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Loading);
        LoadingMenu loading = Engine.Roots[0].GetComponent<LoadingMenu>();
        List<float> bar = new List<float>();
        // The loop stops once the LoadingMenu object reports false, or after 300 frames.
        for (int frame = 0; loading && frame < 300; frame++)
        {
            GameHost.Frame();
            // The frame that removes the loading menu records -1, so the bar's last real value is
            // the next-to-last entry.
            bar.Add(loading ? loading.loadingProgbar.value : -1f);
        }
        GameHost.RunUntilIdle();

        Assert.Equal(0f, bar[0]);
        Assert.Contains(bar, value => value > 0f && value < 1f);
        Assert.Equal(1f, bar[bar.Count - 2]);
        Assert.Equal(0, PlayerPrefs.GetInt("ChineseOnly"));
        MenuControl mc = MenuControl.Instance;
        Assert.Equal("static-closed", mc.mainMenu.bookSkeletonGraphic.AnimationState.GetCurrent(0).AnimationName);
        Assert.False(mc.mainMenu.bookSkeletonGraphic.gameObject.activeSelf);
        Assert.Same(mc.mainMenu.ambientClip, mc.ambienceSource.clip);
        Assert.Equal("== MainMenu ==\n[StartNewGameButton]\n[ShowProgressMenuButton]\n[ShowAchievementsMenuButton]\n[ShowSettingsMenuButton]\n[QuitButton]", GameHost.Look());
    }

    [Fact]
    public void TheQuitButtonEndsTheProgramWithExitCodeZero()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "adventurist-tests", Guid.NewGuid().ToString()));
        Engine.Reset();
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out;
        StringWriter output = new StringWriter();
        // Each scripted line is echoed as "> command"; look missing from the output shows that
        // input stops being read after the quit tap.
        Console.SetIn(new StringReader("tap QuitButton\nlook\n"));
        Console.SetOut(output);
        int code;
        try
        {
            code = Program.Main(new string[0]);
        }
        finally
        {
            // Restoring the console in finally keeps a failing run from leaving later tests with
            // the redirected streams.
            Console.SetIn(oldIn);
            Console.SetOut(oldOut);
        }

        Assert.Equal(0, code);
        Assert.Contains("> tap QuitButton", output.ToString());
        Assert.DoesNotContain("> look", output.ToString());
    }
}
