using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene for each test, started as the example starts it, PlayerPrefs in memory; what the
/// game and the stand-ins print is kept in output.
/// </summary>
public abstract class GameTest {
    readonly StringWriter log = new StringWriter();

    protected GameTest() {
        Console.SetOut(log);
        Engine.PrefsPath = null;
        Program.Start();
    }

    protected string Output { get { return log.ToString(); } }

    protected static void Run(params string[] commands) {
        foreach (var command in commands) Program.Execute(command);
    }

    /// <summary>
    /// From the main menu into a level, unlocked first if it is not level 1.
    /// </summary>
    protected static void PlayLevel(int level) {
        PlayerPrefs.SetInt("LevelLock" + level, 1);
        Run("click PanelMainMenu Play", "click BtnLevel" + level + " BtnLevelClick");
    }

    /// <summary>
    /// A stroke through the given screen points, each held long enough to be sampled.
    /// </summary>
    protected static void Stroke(params (int x, int y)[] points) {
        Run($"touch began {points[0].x} {points[0].y}", "wait 0.15");
        foreach (var (x, y) in points.Skip(1)) Run($"touch moved {x} {y}", "wait 0.15");
        Run($"touch ended {points[^1].x} {points[^1].y}");
    }

    protected static GameObject Find(string name) { return Scene.Find(name); }

    protected static bool Shown(string name) {
        try {
            return Scene.Find(name) != null;
        } catch (ArgumentException) {
            return false;
        }
    }

    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
}
