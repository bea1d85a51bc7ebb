// Drives the host as a player would, one fresh game a test: every static back to its first value,
// PlayerPrefs in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    static readonly List<(FieldInfo field, object value)> start = new[] { typeof(GameControl), typeof(Engine), typeof(Host) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();

    static object Copy(object value) => value is System.Collections.IList || value is System.Collections.IDictionary ? Activator.CreateInstance(value.GetType(), value) : value;

    readonly Host host;
    public readonly StringBuilder Log = new StringBuilder();

    public Play(string scene = null, SystemLanguage language = SystemLanguage.English, params (string key, string value)[] prefs)
    {
        foreach (var (field, value) in start) field.SetValue(null, Copy(value));
        Input.Held.Clear(); Input.Pressed.Clear(); Input.Axes.Clear(); Input.Touches.Clear();
        Application.systemLanguage = language;
        host = new Host(line => Log.AppendLine(line));
        foreach (var (key, value) in prefs) PlayerPrefs.SetString(key, value);
        host.Open(scene);
    }

    /// <summary>MainMenu reached from the splash, with the saved progress object.</summary>
    public static Play Menus(SystemLanguage language = SystemLanguage.English, params (string, string)[] prefs) => new Play("logo", language, prefs).Do("wait 3.1");

    /// <summary>From the splash through Selection (first character) to the jump-point screen of map 1.</summary>
    public static Play JumpPoints(int gameType = 0, params (string, string)[] prefs)
    {
        var play = Menus(SystemLanguage.English, prefs).Do("load Selection", "wait 0.1");
        play.Find<GameControl>().GameType = gameType;
        return play.Button(3).Do("wait 0.1");
    }

    /// <summary>A flight started from the jump-point screen on path 0 of point 1.</summary>
    public static Play Flight(int gameType = 0) => JumpPoints(gameType).Button(3);

    /// <summary>A PlayerData record: the given first jump point, the other ten untouched.</summary>
    public static string Saved(string point1) => point1 + string.Concat(Enumerable.Repeat("0#0#0#0#", 10));

    public Play Do(params string[] commands)
    {
        foreach (var c in commands) host.Run(c);
        return this;
    }

    /// <summary>Clicks the middle of the index-th button drawn in the last frame.</summary>
    public Play Button(int index)
    {
        var r = Regex.Matches(GUI.Drawn.Where(d => d.StartsWith("Button")).ElementAt(index), @"-?[\d.]+").Take(4).Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
        return Do($"click {(r[0] + r[2] / 2).ToString(CultureInfo.InvariantCulture)} {(r[1] + r[3] / 2).ToString(CultureInfo.InvariantCulture)}");
    }

    public string Screen => string.Join("\n", GUI.Drawn);
    public bool Logged(string text) => Log.ToString().Contains(text);
    public string Level => Application.loadedLevelName;
    public T Find<T>() where T : class => Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    public GameObject Object(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
}
