using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, as in Unity: one run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Run
{
    /// <summary>Command lines as typed; an Action among them runs when the host reads that far.</summary>
    class Steps : TextReader
    {
        readonly Queue<object> steps;
        public Steps(IEnumerable<object> steps) { this.steps = new Queue<object>(steps); }

        public override string ReadLine()
        {
            while (steps.Count > 0) {
                object step = steps.Dequeue();
                if (step is Delegate probe)
                    probe.DynamicInvoke();
                else
                    return (string)step;
            }
            return null;
        }
    }

    /// <summary>Starts the host as a player does, feeds it the steps and returns what it printed.</summary>
    public static string Host(string options, params object[] steps)
    {
        StringWriter output = new StringWriter();
        global::Host.Run(options.Split(' ', StringSplitOptions.RemoveEmptyEntries), new Steps(Flatten(steps)), output);
        return output.ToString();
    }

    static IEnumerable<object> Flatten(object[] steps) => steps.SelectMany(s => s is object[] inner ? Flatten(inner) : new[] { s });

    /// <summary>An active object of the running scene, by name.</summary>
    public static GameObject Find(string name) => global::Host.Find(UnityEngine.Engine.Roots, o => o.name == name);

    public const string ToGame = "frames 450";

    /// <summary>From the start: into game_01, a tap, score passes, a hit and the board sliding in.</summary>
    public static object[] Round(int score)
    {
        List<object> lines = new List<object> { ToGame, "tap" };
        for (int i = 0; i < score; i++)
            lines.AddRange(new[] { "pass", "frames 80" });
        lines.AddRange(new[] { "hit", "frames 60" });
        return lines.ToArray();
    }

    public static string TempDirectory(string playerPrefs = null)
    {
        string directory = Path.Combine(Path.GetTempPath(), "tapfly-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(directory);
        if (playerPrefs != null)
            File.WriteAllText(Path.Combine(directory, "playerprefs.json"), playerPrefs);
        return directory;
    }

    /// <summary>The last printed line of the object, as `show` prints it.</summary>
    public static string Last(string output, string name)
    {
        return output.Split('\n').Select(l => l.Trim()).LastOrDefault(l => l.StartsWith(name + " ("));
    }

    public static float Number(string line, string key)
    {
        return float.Parse(Regex.Match(line, key + @"=\(?(-?[0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
    }

    public static float X(string line) => float.Parse(Regex.Match(line, @" \((-?[0-9.]+), ").Groups[1].Value, CultureInfo.InvariantCulture);
    public static float Y(string line) => float.Parse(Regex.Match(line, @", (-?[0-9.]+)\)").Groups[1].Value, CultureInfo.InvariantCulture);
}
