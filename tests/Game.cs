using System;
using System.IO;
using Rewired;
using UnityEngine;
using Xunit;

// The engine and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the scene of example/Scene.cs in a fresh temporary folder and plays it as a player would.
public static class Game
{
    public static readonly Player Player = ReInput.players.GetPlayer(0);
    public static string Folder;

    static Game()
    {
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => Clean();
    }

    static void Clean()
    {
        if (Folder != null && Directory.Exists(Folder))
            Directory.Delete(Folder, true);
    }

    public static Core Core { get { return Core.Instance; } }

    // keep: the new scene uses the last one's folder, so its saved PlayerPrefs are read again.
    public static Core Build(int seed = 1, bool keep = false)
    {
        if (!keep)
        {
            Clean();
            Folder = Directory.CreateTempSubdirectory("lanes").FullName;
            Application.persistentDataPath = Folder;
            Application.dataPath = Folder;
        }
        foreach (string action in new[] { "Shield", "Beam", "Pause", "SuperHardMode", "TakeScreenshot" })
            Player.Release(action);
        Player.SetAxis("Horizontal", 0f);
        Player.SetAxis("Vertical", 0f);
        ScreenshotMaker.takingScreenshot = false;
        Global.gameSpeed = 1f;
        Engine.UnloadScene();
        UnityEngine.Random.InitState(seed);
        Scene.Build();
        return Core;
    }

    // ArcadeIn ends on the Logo after 60 frames.
    public static Core Boot(int seed = 1)
    {
        Build(seed);
        Frames(61);
        return Core;
    }

    // Title, story and the whole intro, to the first frame of Gameplay.
    public static Core Play(int seed = 1)
    {
        Boot(seed);
        Press("Shield");
        Press("Shield");
        Frames(180);
        return Core;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame();
    }

    // Held for one frame and let go for the next, so that the game sees a new press each time.
    public static void Press(string action)
    {
        Player.Press(action);
        Engine.RunFrame();
        Player.Release(action);
        Engine.RunFrame();
    }

    public static void Tilt(string axis, float value)
    {
        Player.SetAxis(axis, value);
        Engine.RunFrame();
        Player.SetAxis(axis, 0f);
        Engine.RunFrame();
    }

    // What the stand-ins print while the action runs: "sound NAME", "anim NAME", "url URL" ...
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
