// The start: does Unity's part. It builds a scene, runs frames of 0.02 s and hands the player's input
// to the engine stand-in, one command a line from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Builds the scene named by the first argument, else Menu; an unknown name throws uncaught.
    /// Commands run until input ends or Application.quit is set.
    /// </summary>
    public static void Main(string[] args)
    {
        // float.Parse follows the current culture; this makes 0.5 parse the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Build(args.Length > 0 ? args[0] : "Menu");
        Console.WriteLine("Loaded " + Scenes.Current);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            // A failing command prints its message and the loop reads the next line.
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }

    static void Run(string line)
    {
        var words = line.Split(' ');
        // rest keeps inner spaces, so names such as Player 1 survive; a one-word line gives an
        // empty rest.
        var rest = line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1) : "";
        switch (words[0])
        {
            case "": break;
            case "step":
                // step 50 runs 50 frames, 1 s of game time at time scale 1; plain step runs one.
                for (int i = rest == "" ? 1 : int.Parse(rest); i > 0 && !Application.quit; i--)
                {
                    Engine.Step(0.02f);
                    Follow();
                }
                return;
            // Engine.Step clears keysDown after each frame, so a key counts for one frame only.
            case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(rest)); break;
            case "pads": Input.joysticks = Enumerable.Range(1, int.Parse(rest)).Select(i => "Gamepad " + i).ToArray(); break;
            case "axis": Input.axes[words[1]] = float.Parse(words[2]); break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0); break;
            case "enter": Find(rest).SendMessage("OnMouseEnter"); break;
            case "exit": Find(rest).SendMessage("OnMouseExit"); break;
            case "click": Find(rest).SendMessage("OnMouseDown"); break;
            // press Day Town calls LevelLoad("Town") on the object Day: the last word is the
            // argument.
            case "press": Find(Before(rest, 1)).GetComponent<LoadLevel>().LevelLoad(words[words.Length - 1]); break;
            case "shoot":
                foreach (var mover in UnityEngine.Object.FindObjectsOfType<TargetMover>()) mover.Shoot(int.Parse(rest));
                break;
            case "alarm":
                foreach (var alarm in UnityEngine.Object.FindObjectsOfType<NearObjectAlarm>()) alarm.dangerComing = true;
                break;
            case "pref":
                // 3 sets an int and 0.5 a float; any other text keeps everything after the key,
                // spaces included.
                if (int.TryParse(words[2], out var number)) PlayerPrefs.SetInt(words[1], number);
                else if (float.TryParse(words[2], out var real)) PlayerPrefs.SetFloat(words[1], real);
                else PlayerPrefs.SetString(words[1], rest.Substring(words[1].Length + 1));
                break;
            case "move":
                // move Player 1 4 5 6 puts Player 1 at (4, 5, 6).
                float X(int fromEnd) { return float.Parse(words[words.Length - fromEnd]); }
                Find(Before(rest, 3)).transform.position = new Vector3(X(3), X(2), X(1));
                break;
            case "show": Show(Find(rest), ""); break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
        // So a click that loads a level or quits takes effect before the next command.
        Follow();
    }

    // The text without its last n words.
    static string Before(string text, int n)
    {
        var words = text.Split(' ');
        // With n at least the word count the result is empty.
        return string.Join(" ", words.Take(words.Length - n));
    }

    // After a level is loaded the start builds its scene; after Quit the run ends.
    static void Follow()
    {
        if (Application.quit)
        {
            Console.WriteLine("Quit");
        }
        else if (Application.loadedLevelName != Scenes.Current)
        {
            Scenes.Build(Application.loadedLevelName);
            Console.WriteLine("Loaded " + Scenes.Current);
        }
    }

    // An object by name, or by a path of names such as LevelAttachPoint1/LevelObject(Clone).
    static GameObject Find(string path)
    {
        // Each later name must be a child of the previous match; the first match in creation order
        // wins, inactive objects included.
        GameObject found = null;
        foreach (var name in path.Split('/'))
        {
            var parent = found;
            found = Engine.objects.FirstOrDefault(g => g.name == name && (parent == null || g.transform.parent == parent.transform));
            if (found == null) throw new ArgumentException("No object named " + path);
        }
        return found;
    }

    /// <summary>
    /// components[0] is always the Transform, shown on the first line; members declared on
    /// Component and Object are left out, and children print two spaces deeper.
    /// </summary>
    static void Show(GameObject g, string indent)
    {
        var t = g.transform;
        Console.WriteLine($"{indent}{g.name}: active {g.activeSelf}, tag {g.tag}, position {t.position}, rotation {t.rotation.eulerAngles}, scale {t.localScale}");
        foreach (var c in g.GetComponents<Component>().Skip(1))
        {
            var type = c.GetType();
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " " + Format(f.GetValue(c)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
                    .Select(p => p.Name + " " + Format(p.GetValue(c))));
            Console.WriteLine($"{indent}  {type.Name}: {string.Join(", ", values)}");
        }
        foreach (var child in Engine.objects.Where(o => o.transform.parent == t).ToArray()) Show(child, indent + "  ");
    }

    static string Format(object value)
    {
        // Unity objects print by name and collections recurse; a string, though IEnumerable, stays
        // whole.
        if (value is UnityEngine.Object o) return o.name;
        if (value is IEnumerable items && !(value is string)) return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value.ToString();
    }
}
