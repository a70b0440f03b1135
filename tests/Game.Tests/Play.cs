/*
 * Runs the game like a player. Start points EngineHost at a new temp prefs file, seeds Unity's
 * random generator with 1 and calls Program.Start. Then runs each command through Program.Execute,
 * returns what it printed and puts Console.Out back even when a command throws. Parallel runs are
 * off because all tests share these statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example as a player would: a fresh start, then typed commands; returns what it printed.
public static class Play
{
    public static string Start(params string[] commands)
    {
        EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".prefs");
        UnityEngine.Random.seed = 1;
        Program.Start();
        return Then(commands);
    }

    public static string Then(params string[] commands)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string c in commands) Program.Execute(c); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    public static bool Shows(string caption) => EngineHost.DisplayList.Any(r => r.Caption == caption);
}
