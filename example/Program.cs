// The start: does the engine's part for the game on the UnityEngine stand-in. It loads Intro, runs frames
// of a fixed step from typed commands, one a line, and prints the screen as text after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each step advances the game by 0.05 s, so a command's seconds become frames at 20 per
    /// second: "wait 1" runs 20 steps.
    /// </summary>
    public const float FrameTime = 0.05f;
    /// <summary>
    /// Keeps the last hovered object so the next hover can send it OnMouseExit before the new one
    /// gets OnMouseEnter; "hover" with no name clears it.
    /// </summary>
    static GameObject hovered;

    public static void Main()
    {
        Begin();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Print();
        }
    }

    public static void Begin()
    {
        // Set first so that float.TryParse in Command and the "0.00" and "0.##" formats read and
        // write a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load("Intro");
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault();
        string rest = string.Join(" ", words.Skip(1));
        // Looked up for every verb, by the rest of the line joined with single spaces; the first
        // object with exactly that name wins.
        GameObject target = GameObject.Find(rest);
        float seconds = 0f;
        if (verb == null)
            return;
        // && binds tighter than ||, so this catches a click on any name, an empty one included,
        // and a hover on a non-empty name, whenever nothing matches.
        if ((verb == "click" || verb == "hover" && rest != "") && target == null)
            Console.WriteLine("no object named '" + rest + "'");
        else if (verb == "click")
        {
            target.SendMessage("OnMouseDown");
            Engine.Step(FrameTime);
        }
        else if (verb == "hover")
        {
            hovered?.SendMessage("OnMouseExit");
            hovered = target;
            target?.SendMessage("OnMouseEnter");
            Engine.Step(FrameTime);
        }
        else if (verb == "press" && words.Length == 2)
            Engine.Step(FrameTime, words[1], true);
        else if ((verb == "hold" && words.Length == 3 || verb == "wait" && words.Length == 2) && float.TryParse(words.Last(), out seconds))
        {
            // The frame count is seconds / 0.05 rounded, with at least one: "wait 0.3" gives 6
            // steps, and "wait 0.01" rounds to 0 but still gives 1. The held key goes with every
            // step and is flagged as new only on the first.
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++)
                Engine.Step(FrameTime, verb == "hold" ? words[1] : null, i == 0);
        }
        else
            Console.WriteLine("unknown command: " + line);
    }

    static void Print()
    {
        Console.WriteLine("== " + Application.loadedLevelName + " at " + Time.timeSinceLevelLoad.ToString("0.00") + "s");
        foreach (GameObject o in Engine.objects)
        {
            Transform t = o.transform;
            // Only what differs from the defaults is added: tilt when z is not 0, scale when not
            // (1, 1, 1), texture scale when not (1, 1) and texture offset when not (0, 0).
            string s = "  " + o.name + " at " + Show(t.position.x, t.position.y, t.position.z);
            if (t.localEulerAngles.z != 0f)
                s += " tilt " + Show(t.localEulerAngles.z);
            if (t.localScale.x != 1f || t.localScale.y != 1f || t.localScale.z != 1f)
                s += " scale " + Show(t.localScale.x, t.localScale.y, t.localScale.z);
            // Objects without a Renderer, such as Wires, fall back to the material held by their
            // ScrollWires.
            Material m = o.renderer?.material ?? o.GetComponent<ScrollWires>()?.material;
            if (m != null && m.HasProperty("_Alpha"))
                s += " alpha " + Show(m.GetFloat("_Alpha"));
            if (m?.mainTexture != null)
                s += " texture " + m.mainTexture.name;
            if (m != null && (m.mainTextureScale.x != 1f || m.mainTextureScale.y != 1f))
                s += " texture scale " + Show(m.mainTextureScale.x, m.mainTextureScale.y);
            if (m != null && (m.mainTextureOffset.x != 0f || m.mainTextureOffset.y != 0f))
                s += " texture offset " + Show(m.mainTextureOffset.x, m.mainTextureOffset.y);
            GUITexture gui = o.GetComponent<GUITexture>();
            if (gui != null)
                s += " shows " + gui.texture?.name + " colour " + Show(gui.color.r, gui.color.g, gui.color.b, gui.color.a);
            AudioSource music = o.GetComponent<AudioSource>();
            if (music != null)
                s += " music " + Show(music.volume);
            Console.WriteLine(s);
        }
    }

    static string Show(params float[] values)
    {
        // Prints up to two decimals with trailing zeros dropped: 0.5 prints 0.5 and 3 prints 3;
        // several values are bracketed, as (0.5, 0.6, 0).
        string s = string.Join(", ", values.Select(v => v.ToString("0.##")));
        return values.Length > 1 ? "(" + s + ")" : s;
    }
}
