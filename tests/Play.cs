using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example's scene builders and the player's commands.
static class Play
{
    /// <summary>
    /// The host, the saved settings and this writer are all static, so the tests must not run in
    /// parallel.
    /// </summary>
    static StringWriter output = new StringWriter();

    // A new run: the scenes registered afresh, so saved settings can be set before the scene opens.
    public static void New() { Scenes.Register(); }

    public static void Open(int scene)
    {
        // A fresh writer per opened scene, so Said and Count see only output from this scene on.
        output = new StringWriter();
        Console.SetOut(output);
        Host.Open(scene);
        // One frame is run so the test sees the scene after its first update.
        Host.Frame(Host.FrameTime);
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Commands.Execute(command);
    }

    // Runs frames until the condition holds, for at most that many seconds of game time.
    public static bool Until(Func<bool> condition, float seconds)
    {
        // At most seconds / FrameTime frames, e.g. 45 for 1.5 s; a condition that already holds
        // runs none.
        for (int i = 0; i < seconds / Host.FrameTime && !condition(); i++) Host.Frame(Host.FrameTime);
        // Checked again so a condition met on the last frame still counts.
        return condition();
    }

    public static GameObject Find(string name) { return Commands.Find(name); }

    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    public static bool Said(string text) { return output.ToString().Contains(text); }

    // What `show` prints now.
    public static string Show()
    {
        // Only what `show` prints after this point is returned, not earlier output.
        int from = output.ToString().Length;
        Run("show");
        return output.ToString().Substring(from);
    }

    public static int Count(string text) { return output.ToString().Split('\n').Count(l => l.Contains(text)); }
}
