// The start: does the host's part of the engine (scenes, frame loop, typed input) and no more.
// Usage: dotnet run --project example -- [level] [difficulty] [normal|being] [pistolID] [smgID] [snipeID]
// then one command a line on standard input: tap|press|release NAME, touch X Y, drag DX DY, lift,
// key Escape, wait SECONDS, screen.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    public const string ProfileFile = "game.prefs";

    // The one finger that the typed touch commands move.
    static Vector2 finger;
    static bool fingerDown;

    public static int Main(string[] args)
    {
        PlayerPrefs.FilePath = ProfileFile;
        Scenes.Register();
        int level = args.Length > 0 ? int.Parse(args[0]) : 2;
        int difficulty = args.Length > 1 ? int.Parse(args[1]) : 0;
        MODE mode = args.Length > 2 && args[2] == "being" ? MODE.MODE_BEING : default(MODE);
        int pistol = args.Length > 3 ? int.Parse(args[3]) : Scenes.DefaultGun(0);
        int smg = args.Length > 4 ? int.Parse(args[4]) : Scenes.DefaultGun(1);
        int snipe = args.Length > 5 ? int.Parse(args[5]) : Scenes.DefaultGun(2);
        Scenes.Start(level, difficulty, mode, pistol, smg, snipe);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Command(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
        return 0;
    }

    /// <summary>
    /// Runs one typed command and returns what it prints.
    /// </summary>
    public static string Command(string line)
    {
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return "";
        }
        string arg = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "tap":
            case "press":
            case "release":
                return Button(w[0], arg);
            case "touch":
                finger = Point(arg);
                fingerDown = true;
                Touch(TouchPhase.Began, Vector2.zero);
                return "";
            case "drag":
                Vector2 d = Point(arg);
                finger = new Vector2(finger.x + d.x, finger.y + d.y);
                Touch(TouchPhase.Moved, d);
                return "";
            case "lift":
                fingerDown = false;
                Touch(TouchPhase.Ended, Vector2.zero);
                return "";
            case "key":
                Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Engine.Step();
                return "";
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "screen":
                return Screen();
        }
        return "unknown command: " + line;
    }

    static Vector2 Point(string arg)
    {
        string[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture));
    }

    // The finger keeps its phase for one frame, then rests (or is gone after a lift).
    static void Touch(TouchPhase phase, Vector2 delta)
    {
        Input.SetTouches(new Touch(0, finger, delta, phase));
        Engine.Step();
        if (fingerDown)
        {
            Input.SetTouches(new Touch(0, finger, Vector2.zero, TouchPhase.Stationary));
        }
        else
        {
            Input.SetTouches();
        }
    }

    static string Button(string how, string name)
    {
        foreach (UIButton but in UnityEngine.Object.FindObjectsOfType<UIButton>())
        {
            if (but.name != name || how != "release" && Covered(but))
            {
                continue;
            }
            bool done = how == "tap" ? but.Tap() : how == "press" ? but.Press() : but.Release();
            if (done)
            {
                Engine.Step();
                return "";
            }
        }
        return how + " " + name + ": no such button can be pressed now";
    }

    // The pause menu's backdrop (GameMenu's own panel) covers the HUD while it is shown;
    // it stops a new press, but a lifted finger still releases the button it held.
    static bool Covered(UIButton but)
    {
        GameMenu menu = UnityEngine.Object.FindObjectOfType<GameMenu>();
        if (menu == null || !menu.GetComponent<UIPanel>().isShown)
        {
            return false;
        }
        for (Transform t = but.transform; t != null; t = t.parent)
        {
            if (t.name == "HUDPanel")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// What a player would see: the panels that are shown, the texts on them and the monsters on the field.
    /// </summary>
    public static string Screen()
    {
        StringBuilder s = new StringBuilder();
        s.Append("panels:");
        foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>())
        {
            if (Shown(panel))
            {
                s.Append(' ').Append(panel.name);
            }
        }
        s.AppendLine();
        foreach (SpriteText text in UnityEngine.Object.FindObjectsOfType<SpriteText>())
        {
            if (Shown(text) && text.Text.Length > 0)
            {
                s.Append("  ").Append(text.name).Append(": ").AppendLine(text.Text.Replace("\n", " "));
            }
        }
        s.Append("field:");
        foreach (Monster mon in UnityEngine.Object.FindObjectsOfType<Monster>())
        {
            s.Append(' ').Append(mon.name).Append(" (").Append((int)mon.transform.position.x).Append(',')
                .Append((int)mon.transform.position.y).Append(") HP ").Append(mon.M_HP);
        }
        return s.ToString();
    }

    // Seen when every panel it sits in is shown.
    static bool Shown(Component c)
    {
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (panel != null && !panel.isShown)
            {
                return false;
            }
        }
        return true;
    }
}
