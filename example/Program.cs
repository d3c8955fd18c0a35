// The console host that plays the engine's part: it registers the scenes, loads GameStart and runs the
// commands read from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using Together;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.SceneLoaded += name => Console.WriteLine("scene: " + name);
        Commands.Start();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Exec(line, Console.Out);
        }
        if (Host.QuitRequested) Console.WriteLine("quit");
    }
}

public static class Commands
{
    /// <summary>An empty spot of the screen, where a press drives the car.</summary>
    public static readonly Vector2 EmptySpot = new Vector2(540, 300);

    public static void Start()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GameStart");
        Host.Frame();
    }

    public static void Exec(string line, TextWriter output)
    {
        int hash = line.IndexOf('#');
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        output.WriteLine("> " + string.Join(" ", words));
        string arg = words.Length > 1 ? words[1] : null;
        // A path may hold spaces (Main Camera); hold's seconds come last.
        string path = string.Join(" ", words.Skip(1).Take(words.Length - (words[0] == "hold" ? 2 : 1)));
        switch (words[0])
        {
            case "seed":
                UnityEngine.Random.InitState(int.Parse(arg));
                break;
            case "wait":
                Host.Run(float.Parse(arg));
                break;
            case "tap":
            case "hold":
                GameObject target = Find(path);
                if (target == null)
                {
                    output.WriteLine("no active object at " + path);
                    return;
                }
                Press(target.transform.position, words[0] == "tap" ? 0 : float.Parse(words[words.Length - 1]));
                break;
            case "press":
                Press(EmptySpot, float.Parse(arg));
                break;
            case "drag":
                Input.SetTouches(new Touch { position = EmptySpot, deltaPosition = new Vector2(float.Parse(arg), 0) });
                Host.Run(float.Parse(words[2]));
                Input.SetTouches();
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Host.Frame();
                break;
            case "ad":
                if (!TGSDK.CloseAd()) output.WriteLine("no ad on screen");
                break;
            case "show":
                GameObject[] shown = arg == null ? Host.Roots() : new[] { Find(path) };
                foreach (GameObject go in shown)
                {
                    if (go != null) Show(go.transform, 0, output);
                }
                break;
            case "prefs":
                foreach (var pref in Host.Prefs.OrderBy(p => p.Key)) output.WriteLine(pref.Key + " = " + pref.Value);
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>Presses the pointer at a screen point for a number of seconds (a tap is one frame), then releases it.</summary>
    static void Press(Vector2 at, float seconds)
    {
        Input.SetMouse(true, at);
        Host.Frame();
        Host.Run(seconds);
        Input.SetMouse(false, at);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>The active object at a path of names from a root, such as Canvas/GameMenuPanel/puseBtn.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject root = GameObject.Find(parts[0]);
        Transform t = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(parts[1]);
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    static void Show(Transform t, int depth, TextWriter output)
    {
        if (!t.gameObject.activeInHierarchy || t.gameObject.hideFlags != HideFlags.None) return;
        UnityEngine.UI.Text text = t.GetComponent<UnityEngine.UI.Text>();
        output.WriteLine(new string(' ', depth * 2) + t.name + " " + t.position + (text == null ? "" : " \"" + text.text + "\""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, output);
    }
}
