// The host: does what Unity does for the scripts. It opens scenes, runs fixed 0.02 s frames and
// feeds input that it reads as typed commands, one a line; what the game does is logged as it happens.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns typed lines into engine input and frames. A Host must be built before Open or Run, since
/// its constructor gives Engine its output, level list and scene builder.
/// </summary>
public class Host
{
    public Host(Action<string> output)
    {
        Engine.Output = output;
        Engine.Levels = Scenes.Names.ToList();
        Engine.Build = Scenes.Build;
    }

    public static void Main(string[] args)
    {
        string scene = null;
        PlayerPrefs.File = "playerprefs.txt";
        // Each flag takes the argument after it through ++i. Any other argument is taken as the
        // scene, so the last such argument wins. Enum names ignore case, but a value that is not a
        // name makes Enum.Parse throw.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--language") Application.systemLanguage = Enum.Parse<SystemLanguage>(args[++i], true);
            else if (args[i] == "--device") iPhoneSettings.generation = Enum.Parse<iPhoneGeneration>(args[++i], true);
            else if (args[i] == "--prefs") PlayerPrefs.File = args[++i];
            else scene = args[i];
        }
        var host = new Host(Console.WriteLine);
        host.Open(scene);
        string line;
        while ((line = Console.ReadLine()) != null) host.Run(line);
    }

    /// <summary>Opens a scene (level 0 when none is named) and runs its first frame.</summary>
    public void Open(string scene)
    {
        // LoadLevel only records the pending level. The Frame call below is what destroys the old
        // roots, builds the scene and starts its scripts.
        Engine.LoadLevel(scene ?? Engine.Levels[0]);
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same under any system locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A component as `objects` shows it: scripts with their enabled state, and the state the scene pieces change.</summary>
    static string Describe(Component c) => c switch
    {
        Renderer r => "Renderer " + (r.enabled ? "on" : "off") + (r.material.mainTexture ? " " + r.material.mainTexture.name : "") + " " + r.material.color
            + string.Concat(r.material.offsets.Select(o => " " + o.Key + " " + o.Value)),
        AudioSource s => "AudioSource " + (s.clip ? s.clip.name : "no clip") + (s.mute ? " (muted)" : ""),
        ParticleEmitter p => "ParticleEmitter" + (p.emit ? " emitting" : ""),
        _ => (c is UnityEngine.Animation a ? "engine Animation " + (a.Playing ?? "stopped") : c.GetType().Name) + (((Behaviour)c).enabled ? "" : " (disabled)")
    };

    public void Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // rest is everything after the command word and one separator, with inner spaces kept:
        // "type Ann Lee" gives "Ann Lee".
        string rest = line.TrimStart().Length > w[0].Length ? line.TrimStart().Substring(w[0].Length + 1) : "";
        switch (w[0])
        {
            case "load": Application.LoadLevel(w[1]); break;
            case "wait":
                // Runs one frame fewer than the rounded count, because the Frame at the end of Run
                // adds the last one: "wait 1" rounds to 50, runs 49 here and 50 in all.
                for (int i = (int)Math.Round(F(w[1]) / 0.02f); i > 1; i--) Engine.Frame();
                break;
            case "click":
            case "rclick":
            case "move":
                var point = new Vector2(F(w[1]), F(w[2]));
                GUI.mouse = point;
                // GUI points count from the top left and mouse positions from the bottom left, so
                // y is flipped: click 100 50 gives a mouse position of (100, 430) on the 480-high
                // screen.
                Input.mousePosition = new Vector3(point.x, Screen.height - point.y, 0);
                if (w[0] == "click") GUI.click = GUI.lastClick = point;
                // click presses button 0 and rclick presses button 1. move only moves the pointer,
                // and only click records a GUI click.
                if (w[0] != "move") Input.MouseDown[w[0] == "click" ? 0 : 1] = true;
                break;
            case "type": GUI.typed = rest; break;
            case "key": Input.Pressed.Add(w[1]); break;
            // hold also counts as a press, so its first frame sees the key go down as well as
            // held. release clears only the held state.
            case "hold": Input.Held.Add(w[1]); Input.Pressed.Add(w[1]); break;
            case "release": Input.Held.Remove(w[1]); break;
            case "axis": Input.Axes[w[1]] = F(w[2]); break;
            case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
            case "touch":
                Input.Touches.Clear();
                Input.Touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(F(w[1]), Screen.height - F(w[2])) });
                break;
            case "untouch": Input.Touches.Clear(); break;
            case "swipe":
                // Inserted first, so the swipe becomes touch 0 ahead of any touch left by touch.
                // It moves from the screen centre, (400, 240), and its y delta is negated to
                // follow the top-down direction of typed points.
                Input.Touches.Insert(0, new Touch { phase = TouchPhase.Moved, position = new Vector2(Screen.width / 2, Screen.height / 2), deltaPosition = new Vector2(F(w[1]), -F(w[2])) });
                break;
            case "add":
                // The script type is looked up by name in the assembly holding GameControl and
                // added through reflection, since it is only known at run time. An unknown name
                // logs and returns without a frame.
                var type = typeof(GameControl).Assembly.GetType(w[1]);
                if (type == null) { Engine.Log("no script " + w[1]); return; }
                typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject(w[1]), null);
                break;
            case "show":
                // show and objects only report, so they return before the frame at the end and
                // leave game time where it was.
                foreach (var e in GUI.Drawn) Engine.Log(e);
                return;
            case "objects":
                // Lists live objects with only the component kinds Describe handles. The Behaviour
                // cast in its last case holds because this filter lets through only MonoBehaviours
                // and the engine Animation there.
                foreach (var g in Engine.Live())
                    Engine.Log(g.name + " [" + g.tag + "] at " + g.transform.position + " rot " + g.transform.eulerAngles + (g.active ? "" : " inactive")
                        + (g.transform.localScale.Equals(Vector3.one) ? "" : " scale " + g.transform.localScale) + ": "
                        + string.Join(", ", g.components.Where(c => c is MonoBehaviour || c is UnityEngine.Animation || c is Renderer || c is AudioSource || c is ParticleEmitter).Select(Describe)));
                return;
            default: Engine.Log("unknown command: " + w[0]); return;
        }
        // Every other command ends with exactly one frame, so the input it set is seen by that
        // frame's scripts.
        Engine.Frame();
    }
}
