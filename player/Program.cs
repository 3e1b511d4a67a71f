// The host: `dotnet run --project player -- SCENE` loads SCENE from the table, then reads one command a line from
// standard input and does what Unity's player would do for a user. Nothing game-specific lives here.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Loads the scene named by the first argument, then runs standard input one command a line
    /// until input ends or a quit or exit line; it returns 2 when no scene is given, else 0.
    /// </summary>
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("usage: player SCENE   (then commands on standard input)");
            return 2;
        }
        Engine.LoadScene(args[0]);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped, so command scripts can carry
            // comments.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit" || line == "exit") break;
            // A failing command prints "! " with the exception's type name and message, and the
            // loop goes on to the next line.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("! " + e.GetType().Name + ": " + e.Message); }
        }
        return 0;
    }

    /// <summary>Runs one command, as read from standard input.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces still split cleanly; a command missing a
        // word throws IndexOutOfRangeException, which Main prints.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        Engine.RunPendingStarts();
        switch (w[0])
        {
            case "frames": Engine.Frames(int.Parse(w[1])); break;
            case "click": Host.Click(Need(w[1])); break;
            // Any word but "on" turns the toggle off.
            case "toggle": Host.Set(Need(w[1]), w[2] == "on", "isOn", "value"); break;
            case "slide": Host.Set(Need(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture), "value"); break;
            // The text is everything after the object path, spaces included: "type Form/Field
            // hello world" types "hello world".
            case "type": Host.Type(Need(w[1]), line.Substring(line.IndexOf(w[1], StringComparison.Ordinal) + w[1].Length).Trim()); break;
            // Key names match KeyCode members ignoring case.
            case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "touch": Host.Touch(F(w[1]), F(w[2])); break;
            case "swipe": Host.Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
            case "drag": Host.Drag(Need(w[1]), F(w[2]), F(w[3]), F(w[4]), F(w[5])); break;
            case "trigger": Host.Trigger(Need(w[1]), Need(w[2]), w.Length > 3 ? w[3] : "enter"); break;
            case "collide": Host.Collide(Need(w[1]), Need(w[2])); break;
            case "send": Need(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null, SendMessageOptions.RequireReceiver); break;
            case "show": Host.Show(w.Length > 1 ? Need(w[1]) : null); break;
            case "prefs": foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + " = " + kv.Value); break;
            case "scene": Console.WriteLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); break;
            case "call": Host.Call(w[1], w.Skip(2).ToArray()); break;
            default: Console.WriteLine("! unknown command: " + w[0]); break;
        }
    }

    /// <summary>
    /// Invariant culture keeps "." as the decimal point whatever the machine's locale.
    /// </summary>
    private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The argument that an inspector-wired event passes: a bool, an int, a float or a string.</summary>
    private static object Arg(string s)
    {
        if (bool.TryParse(s, out bool b)) return b;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return s;
    }

    private static GameObject Need(string path)
    {
        GameObject go = Engine.FindPath(path);
        // The ArgumentException reaches Main's catch and ends only this command.
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }
}
