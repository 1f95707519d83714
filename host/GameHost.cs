using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameHost
{
    public const float FrameTime = 1f / 30f;
    public const float MaxWait = 60f;

    public static bool Quit;

    public static void Start()
    {
        Quit = false;
        MenuControl.Instance = null;
        Commands.Reset();
        Scenes.Register();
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
        string result = Commands.Run(line.Trim());
        if (Quit)
        {
            return "";
        }
        if (result != null)
        {
            return result;
        }
        return Look();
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
        try
        {
            Engine.Frame(FrameTime);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public static void RunFor(float seconds)
    {
        for (float time = 0; time < seconds - 0.0001f && !Quit; time += FrameTime)
        {
            Frame();
        }
    }

    public static void RunUntilIdle()
    {
        float time = 0;
        do
        {
            Frame();
            time += FrameTime;
        }
        while (Engine.IsBusy && time < MaxWait && !Quit);
    }
}
