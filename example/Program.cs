using System;
using Rewired;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scene, then reads commands from standard input, one a line,
/// and runs frames. PlayerPrefs and screenshots go to the current folder.
/// </summary>
public static class Program
{
    static Player player;
    static GameState state = (GameState)(-1);

    public static void Main()
    {
        // A fixed seed, so that example/play.txt replays the same round.
        UnityEngine.Random.InitState(2026);
        Scene.Build();
        player = ReInput.players.GetPlayer(0);
        Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            switch (words[0])
            {
                case "left": Tilt("Horizontal", -1f); break;
                case "right": Tilt("Horizontal", 1f); break;
                case "down": Tilt("Vertical", -1f); break;
                case "up": Tilt("Vertical", 1f); break;
                case "shield": Press("Shield"); break;
                case "beam": Press("Beam"); break;
                case "pause": Press("Pause"); break;
                case "hard": Press("SuperHardMode"); break;
                case "screenshot": Press("TakeScreenshot"); break;
                case "wait":
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Frame();
                    }
                    break;
                case "status": Status(); break;
                default: Console.WriteLine("commands: left right up down shield beam pause hard screenshot, wait N, status"); break;
            }
        }

        Console.WriteLine("leaderboard");
        Console.WriteLine(Core.Instance.score.GetLeaderboardText());
    }

    // Held for one frame and let go for the next, so that the game sees a new press each time.
    static void Tilt(string axis, float value)
    {
        player.SetAxis(axis, value);
        Frame();
        player.SetAxis(axis, 0f);
        Frame();
    }

    static void Press(string action)
    {
        player.Press(action);
        Frame();
        player.Release(action);
        Frame();
    }

    static void Frame()
    {
        Engine.RunFrame();
        if (Core.Instance.gameState != state)
        {
            state = Core.Instance.gameState;
            Console.WriteLine("state " + state);
        }
    }

    static void Status()
    {
        Core core = Core.Instance;
        Console.WriteLine(string.Format("status {0} lane {1} distance {2:F1} score {3} money {4} shield {5:F2}/{6} beam {7:F2}/{8} enemies {9}",
            core.gameState, core.ship.gridPosition, core.distance, core.score.score, core.score.money,
            core.ship.shieldBar.amount, core.ship.shieldBar.maxAmount, core.ship.cannonBar.amount, core.ship.cannonBar.maxAmount,
            core.enemiesManager.enemies.Count));
    }
}
