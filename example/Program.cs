// The host program: it does Unity's part for the game. It loads the scene, steps frames at the game's 30 a second
// and plays the commands that it reads, one a line, as a player's device would; after each it prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    public const float Frame = 1f / 30;
    static readonly Vector3 Rest = new Vector3(0, -1, 0);
    static readonly string[] NewObject = { "pos 0,0,0", "rot 0", "scale 1,1,1", "anim ", "colour 1,1,1,1" };

    public GameScene Game { get; private set; }

    /// <summary>Loads the scene with its saved game in dataPath and runs its first frame.</summary>
    public static Host Load(string dataPath)
    {
        EngineLoop.Clear();
        Application.persistentDataPath = dataPath;
        Directory.CreateDirectory(dataPath);
        Input.acceleration = Rest;
        var host = new Host { Game = Scene.Load() };
        EngineLoop.Step(Frame);
        // What the scene's intro and tutorial do once they have run: the intro's end, and the hand set going.
        host.Game.OnFinishIntro();
        TutorialHandAnimator hand = EngineLoop.Objects.Select(go => go.GetComponent<TutorialHandAnimator>()).First(h => h != null);
        hand.AnimateUpperRight(hand.transform.position);
        return host;
    }

    public void Wait(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / Frame); i > 0; i--)
            EngineLoop.Step(Frame);
    }

    /// <summary>The device shaken up and down, each shake a reversal some frames (three unless given) after the last.</summary>
    public void Shake(int times, int framesEach = 3)
    {
        for (int i = 0; i < times; i++)
        {
            Input.acceleration = Rest + new Vector3(0, i % 2 == 0 ? 2 : -2, 0);
            Wait(framesEach * Frame);
        }
        Input.acceleration = Rest;
    }

    /// <summary>One finger swiping up and down, each stroke three frames long.</summary>
    public void Swipe(int strokes)
    {
        float y = 400;
        Touch(TouchPhase.Began, y);
        for (int i = 0; i < strokes; i++)
            for (int k = 0; k < 3; k++)
                Touch(TouchPhase.Moved, y += i % 2 == 0 ? 60 : -60);
        Touch(TouchPhase.Ended, y);
        Input.touches = new Touch[0];
    }

    void Touch(TouchPhase phase, float y)
    {
        Input.touches = new[] { new Touch { position = new Vector2(300, y), phase = phase } };
        EngineLoop.Step(Frame);
    }

    public void Key(KeyCode key)
    {
        Input.keysDown.Add(key);
        EngineLoop.Step(Frame);
        Input.keysDown.Clear();
    }

    public bool Answer(bool yes)
    {
        MobileNativeDialog dialog = MobileNativeDialog.current;
        dialog?.Answer(yes ? MNDialogResult.YES : MNDialogResult.NO);
        return dialog != null;
    }

    /// <summary>
    /// A button press: the public method on the scene's component of that type ("Type" or "Type:id"), the
    /// arguments converted to its parameters.
    /// </summary>
    public object Press(string target, string method, params string[] args)
    {
        string[] part = target.Split(':');
        Type type = typeof(GameScene).Assembly.GetType(part[0]) ?? typeof(Camera).Assembly.GetType(part[0])
            ?? throw new ArgumentException("no type " + part[0]);
        Component component = EngineLoop.Objects.Select(go => go.GetComponent(type))
            .Where(c => c != null && (part.Length == 1 || type.GetField("id")?.GetValue(c) as string == part[1]))
            .OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault()
            ?? throw new ArgumentException("no " + target + " in the scene");
        foreach (MethodInfo m in type.GetMethods().Where(m => m.Name == method)
            .OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string))))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (args.Length > ps.Length || args.Length < ps.Count(p => !p.IsOptional))
                continue;
            object[] values = new object[ps.Length];
            try
            {
                for (int i = 0; i < ps.Length; i++)
                    values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
            }
            catch (Exception)
            {
                continue;
            }
            return m.Invoke(component, values);
        }
        throw new ArgumentException("no " + method + " of " + type.Name + " takes " + string.Join(" ", args));
    }

    static object Convert(string text, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, text, true);
        if (type == typeof(Vector3))
        {
            float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    public void Quit()
    {
        EngineLoop.Quit();
    }

    /// <summary>Plays one command line; false for quit.</summary>
    public bool Run(string line)
    {
        string[] w = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        switch (w[0])
        {
            case "press":
                object result = Press(w[1], w[2], w.Skip(3).ToArray());
                if (result != null)
                    Console.WriteLine("  -> " + result);
                EngineLoop.Step(Frame);
                break;
            case "shake":
                float each = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 0.1f;
                Shake(int.Parse(w[1]), Math.Max(1, Mathf.RoundToInt(each / Frame)));
                break;
            case "swipe":
                Swipe(int.Parse(w[1]));
                break;
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                Key(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "ad":
                UnityEngine.Advertisements.Advertisement.result = Enum.Parse<UnityEngine.Advertisements.ShowResult>(w[1], true);
                break;
            case "answer":
                if (!Answer(w[1] == "yes"))
                    Console.WriteLine("  no dialog is open");
                break;
            case "quit":
                return false;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
        return true;
    }

    /// <summary>
    /// Each active text with its content, the camera's colour, and the other active objects on screen; each in
    /// brackets with what differs from a new object.
    /// </summary>
    public string Screen()
    {
        var text = new StringBuilder();
        var shown = new List<string>();
        Walk(Scene.Canvas, text, shown);
        text.AppendLine("  camera: " + Camera.main.backgroundColor);
        text.Append("  shown: " + string.Join(", ", shown));
        return text.ToString();
    }

    static void Walk(Transform parent, StringBuilder text, List<string> shown)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf)
                continue;
            if (child.GetComponent<Text>() is Text label)
                text.AppendLine("  " + child.name + ": " + label.text + Differs(child));
            else
                shown.Add(child.name + Differs(child));
            Walk(child, text, shown);
        }
    }

    /// <summary>The local position, z rotation, scale, animation state and colour, where they aren't a new object's.</summary>
    static string Differs(Transform t)
    {
        var parts = new List<string>
        {
            "pos " + Numbers(t.localPosition.x, t.localPosition.y, t.localPosition.z),
            "rot " + Numbers(t.localEulerAngles.z),
            "scale " + Numbers(t.localScale.x, t.localScale.y, t.localScale.z),
            "anim " + t.GetComponent<Animator>()?.state,
        };
        Color? colour = t.GetComponent<Image>()?.color ?? t.GetComponent<Text>()?.color;
        if (colour is Color c)
            parts.Add("colour " + Numbers(c.r, c.g, c.b, c.a));
        parts.RemoveAll(p => NewObject.Contains(p));
        return parts.Count == 0 ? "" : " [" + string.Join("; ", parts) + "]";
    }

    static string Numbers(params float[] values)
    {
        return string.Join(",", values.Select(v => (Math.Round(v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture)));
    }
}

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string data = Environment.GetEnvironmentVariable("SHAKE_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "savedata");
        Host host = Host.Load(data);
        Console.WriteLine(host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            try
            {
                if (!host.Run(line))
                    break;
            }
            catch (Exception e)
            {
                Console.WriteLine("  error: " + (e.InnerException ?? e).Message);
            }
            Console.WriteLine(host.Screen());
        }
        host.Quit();
    }
}
