using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// The start: does the Unity player's part. It registers the game's scenes, loads Splash, keeps
/// PlayerPrefs in game.prefs in the folder it runs in, and takes one command a line from standard
/// input, printing what the engine reports as it happens.
/// </summary>
public static class Program
{
    const string PrefsFile = "game.prefs";

    public static void Main()
    {
        Scenes.Register();
        Host.Reported += Console.WriteLine;
        Host.LoadPrefs(PrefsFile);
        Host.LoadScene("Splash");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Run(line));
            Host.SavePrefs(PrefsFile);
        }
        Host.SavePrefs(PrefsFile);
    }

    /// <summary>
    /// Runs one typed command and returns what it prints besides the engine's reports:
    /// wait S, key K, click B, touch A [B], leave A [B], call O M, show.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    return "";
                case "key":
                    Host.PressKey(Enum.Parse<KeyCode>(words[1], true));
                    Host.Frame(1 / 60f);
                    return "";
                case "click":
                    return Host.Click(Host.Find(words[1])) ? Step() : "can't click " + words[1] + "\n";
                case "touch":
                case "leave":
                    var other = words.Length > 2 ? Host.Find(words[2]) : GameObject.FindGameObjectWithTag("Player");
                    return Host.Touch(Host.Find(words[1]), other, words[0] == "leave") ? Step() : "can't " + words[0] + " " + words[1] + "\n";
                case "call":
                    var target = Host.Components(Host.Find(words[1])).FirstOrDefault(c => c.GetType().GetMethod(words[2], Type.EmptyTypes) != null);
                    if (target == null) return "no " + words[2] + " on " + words[1] + "\n";
                    try { target.GetType().GetMethod(words[2], Type.EmptyTypes).Invoke(target, null); }
                    catch (TargetInvocationException e) { Host.Fail(target, e.InnerException); }
                    return Step();
                case "show":
                    return Show();
                default:
                    return "commands: wait S, key K, click B, touch A [B], leave A [B], call O M, show, quit\n";
            }
        }
        catch (Exception e)
        {
            return "error: " + e.Message + "\n";
        }
    }

    static string Step()
    {
        Host.Frame(1 / 60f);
        return "";
    }

    /// <summary>The scene and its active objects, indented under their parents, with their positions
    /// and their texts or slider values.</summary>
    static string Show()
    {
        var text = new StringWriter();
        text.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (var go in Host.AllObjects().Where(o => o.transform.parent == null)) Show(go, 1, text);
        return text.ToString();
    }

    static void Show(GameObject go, int depth, TextWriter text)
    {
        if (!go.activeInHierarchy) return;
        var label = go.GetComponent<Text>()?.text ?? go.GetComponent<Slider>()?.value.ToString("0.00", CultureInfo.InvariantCulture);
        var position = go.transform.position;
        text.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.00}, {3:0.00}){4}", new string(' ', depth * 2), go.name, position.x, position.y, label != null ? ": " + label : ""));
        foreach (var child in Host.Children(go)) Show(child, depth + 1, text);
    }
}
