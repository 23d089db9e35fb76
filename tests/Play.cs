/*
 * Resets the kept scene objects and shared state, opens a start level and then the level under
 * test, and hands back its screen. The other helpers send lines through the host's own
 * Program.Run, and read back the logged server requests, the lock overlay and the captured console
 * output.
 */
using System;
using System.IO;
using System.Linq;
using App;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens a level through the host's own building of the scenes and drives it as the host does.
/// </summary>
public static class Play
{
    public static T Open<T>(string level, string from = "PvpScreen") where T : MonoBehaviour
    {
        Scenes.BuildPersistent();
        // Cleared here so LastRequest reports only what the opened screen sent.
        GameServer.Requests.Clear();
        GlobalState.ActiveDeck = new Deck { HeroName = "Me" };
        GlobalState.CurrentMap = null;
        GlobalState.Multiplier = 1;
        EnergyCount.Instance.timeLoria = 0;
        ThongBao.Instance.gameObject.SetActive(false);
        MessageLogs.logGlobals.Clear();
        MessageLogs.logPrivates.Clear();
        MessageLogs.logClans.Clear();
        // Loading from first makes it Application.loadedLevelName, so LockScene.LoadLevel(level)
        // then records it as lastScreen, for example "PvpScreen".
        LockScene.Instance.LoadLevel(from);
        Application.RunFrame(0f);
        LockScene.Instance.LoadLevel(level);
        Application.RunFrame(0f);
        // The cast throws when the level's screen is not a T.
        return (T)Scenes.screen;
    }

    /// <summary>One line of the host's input, followed by its frame.</summary>
    public static void Run(string line)
    {
        Program.Run(line);
    }

    public static void Frame()
    {
        Application.RunFrame(0f);
    }

    public static void Wait(float seconds)
    {
        // The invariant culture writes "0.5", which Program.Run parses the same way. It runs
        // Math.Round(S * 10) frames of 0.1 s each, so 0.25 gives Round(2.5) = 2 frames.
        Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    public static string LastRequest
    {
        // Null when no request has been sent.
        get { return GameServer.Requests.LastOrDefault(); }
    }

    public static bool Locked
    {
        get { return LockScene.Instance.gameObject.activeSelf; }
    }

    /// <summary>What the screen printed while the lines ran.</summary>
    public static string Printed(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            foreach (string line in lines)
            {
                Run(line);
            }
        }
        finally
        {
            // Restored in finally, so later output reaches the real console even if a line throws.
            Console.SetOut(console);
        }
        // Includes the "> line" echo of each line.
        return printed.ToString();
    }
}
