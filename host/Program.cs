// The example that does Unity's part: loads the scene, runs the frames, takes typed commands
// (show, click PATH, wait SECONDS, key KEY, quit) and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Names that ColorName prints in place of raw colour values. The last five entries share the
    /// exact Color instances that Scene builds its palettes from, so those colours print by name
    /// too.
    /// </summary>
    static readonly Dictionary<string, Color> colorNames = new Dictionary<string, Color>
    {
        { "white", Color.white }, { "black", Color.black }, { "red", Color.red }, { "green", Color.green },
        { "blue", Color.blue }, { "yellow", Color.yellow }, { "orange", Scene.Orange }, { "purple", Scene.Purple },
        { "cyan", Scene.Cyan }, { "pink", Scene.Pink }, { "gray", Scene.Gray },
    };

    public static void Main(string[] args)
    {
        // The scene is rebuilt, then 0.2 seconds of frames run before the first listing, so
        // startup work has already taken place by the time the screen is printed.
        Scene.Load();
        Engine.Run(0.2f);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line splits into at most two parts: the command word and everything after it. A
            // path that contains spaces therefore stays whole in the second part.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-space line is skipped silently, with no echo and no help text.
            if (words.Length == 0)
            {
                continue;
            }
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            // The trimmed command is echoed so that a saved transcript shows each input above its
            // output.
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "show":
                    Show();
                    break;
                case "click":
                    Click(arg);
                    break;
                case "wait":
                    float seconds;
                    // The invariant culture makes "wait 0.5" parse the same in every locale. "wait
                    // 0,5" fails and prints the usage line.
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        Engine.Run(seconds);
                    }
                    else
                    {
                        Console.WriteLine("wait SECONDS");
                    }
                    break;
                case "key":
                    KeyCode key;
                    // The parse ignores case, so "key escape" finds KeyCode.Escape. Enum.TryParse
                    // also accepts a numeric string as a key value.
                    if (Enum.TryParse(arg, true, out key))
                    {
                        Engine.PressKey(key);
                        // One frame runs after the press, so the game can see the key before the
                        // next command.
                        Engine.Step();
                    }
                    else
                    {
                        Console.WriteLine("no key " + arg);
                    }
                    break;
                case "quit":
                    PlayerPrefs.Save();
                    return;
                default:
                    Console.WriteLine("commands: show | click PATH | wait SECONDS | key KEY | quit");
                    break;
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Builds the path from the root down by recursion. For example, the play button gives
    /// "Game/Canvas/MainUI/Root/PlayBtn".
    /// </summary>
    public static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// Clicks the one active, enabled Button whose path ends with PATH, then runs one frame.
    /// </summary>
    static void Click(string path)
    {
        // GetComponentsInChildren without the includeInactive flag skips objects under an inactive
        // parent. A path matches in full or as a suffix that starts right after a "/". So
        // "PlayBtn" matches ".../Root/PlayBtn" but not ".../MyPlayBtn".
        List<Button> matches = Engine.RootObjects()
            .SelectMany(go => go.GetComponentsInChildren<Button>())
            .Where(b => b.enabled && (PathOf(b.transform) == path || PathOf(b.transform).EndsWith("/" + path)))
            .ToList();
        // With zero matches, or with several, nothing is clicked and no frame runs. With several,
        // every candidate path is listed so the user can give a longer suffix.
        if (matches.Count != 1)
        {
            Console.WriteLine(matches.Count == 0 ? "no active button matches " + path : "several buttons match:");
            foreach (Button b in matches)
            {
                Console.WriteLine("  " + PathOf(b.transform));
            }
            return;
        }
        try
        {
            Engine.Click(matches[0]);
        }
        catch (Exception e)
        {
            Console.WriteLine("[Exception] " + e);
        }
        Engine.Step();
    }

    /// <summary>
    /// A line for each active object on the screen with a Text, Image or Button that shows.
    /// </summary>
    static void Show()
    {
        foreach (GameObject root in Engine.RootObjects())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                string line = Describe(t);
                if (line != null)
                {
                    Console.WriteLine(line);
                }
            }
        }
    }

    static string Describe(Transform t)
    {
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Button button = t.GetComponent<Button>();
        List<string> parts = new List<string>();
        // The canvas is 1080 by 1920 and centred on the origin, so anything whose centre lies past
        // ±540 or ±960 in world space counts as off screen. An example is the timer at x -630.
        if (Math.Abs(t.position.x) > 540 || Math.Abs(t.position.y) > 960)
        {
            return null;
        }
        // Every ancestor is cast to RectTransform, and the cast throws if one is not. An object is
        // hidden when, under any ancestor that has a RectMask2D, its centre lies on or past that
        // mask's edge. For example, Text2 at y -100 inside a 150-high item gives 2×100 = 200 ≥
        // 150, so it is hidden.
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            RectTransform area = (RectTransform)p;
            if (p.GetComponent<RectMask2D>() != null && (Math.Abs(t.position.x - p.position.x) * 2 >= area.sizeDelta.x || Math.Abs(t.position.y - p.position.y) * 2 >= area.sizeDelta.y))
            {
                return null;
            }
        }
        // Text counts only when it is enabled, not empty and not fully transparent. Newlines
        // become spaces so each object keeps a single output line.
        if (text != null && text.enabled && text.text.Length > 0 && text.color.a > 0)
        {
            parts.Add("\"" + text.text.Replace("\n", " ") + "\"");
            parts.Add(ColorName(text.color));
        }
        RectTransform rt = (RectTransform)t;
        // An image of zero width or height is left out, and so are images that are disabled or
        // transparent. The sprite name prints as "-" when there is none.
        if (image != null && image.enabled && image.color.a > 0 && rt.sizeDelta.x > 0 && rt.sizeDelta.y > 0)
        {
            parts.Add("image " + (image.sprite == null ? "-" : image.sprite.name) + " " + ColorName(image.color));
            // Fill is reported only when the image is partly filled, for example "fill 0.25".
            if (image.fillAmount < 1f)
            {
                parts.Add("fill " + Number(image.fillAmount));
            }
        }
        // A bare enabled Button with nothing drawn is still listed, so it can be found for
        // clicking.
        if (parts.Count == 0 && (button == null || !button.enabled))
        {
            return null;
        }
        parts.Add("size " + Number(rt.sizeDelta.x) + "x" + Number(rt.sizeDelta.y));
        parts.Add("at " + Number(t.position.x) + "," + Number(t.position.y));
        // The rotation prints only above 0.01 degrees, so float noise around zero stays out of the
        // listing.
        if (Math.Abs(t.eulerAngles.z) > 0.01f)
        {
            parts.Add("rot " + Number(t.eulerAngles.z));
        }
        if (button != null && button.enabled)
        {
            parts.Add("[button]");
        }
        return PathOf(t) + "  " + string.Join("  ", parts);
    }

    /// <summary>
    /// Returns the first name whose colour compares equal to the given one. Otherwise it falls back
    /// to Color.ToString, which prints the four channels.
    /// </summary>
    static string ColorName(Color color)
    {
        foreach (KeyValuePair<string, Color> pair in colorNames)
        {
            if (pair.Value == color)
            {
                return pair.Key;
            }
        }
        return color.ToString();
    }

    /// <summary>
    /// Rounds to two decimals and always uses "." as the separator. For example, 0.3333 prints as
    /// "0.33" and -100 prints as "-100".
    /// </summary>
    static string Number(float value)
    {
        return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
    }
}
