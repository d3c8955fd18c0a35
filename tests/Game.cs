using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's own scenes through its commands, as a player would.</summary>
static class Game
{
    static bool registered;

    /// <summary>A new player (empty prefs) on the start screen.</summary>
    public static void Start(int seed = 1)
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        Host.Reset();
        GameSceneManager.GetInstance().SelectCar = null;
        UnityEngine.Random.InitState(seed);
        Commands.Start();
    }

    public static void Load(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
        Host.Frame();
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Exec(line, TextWriter.Null);
    }

    public static GameObject Find(string path) { return Commands.Find(path); }
    public static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    /// <summary>Holds the screen on an empty spot until the condition holds (false if it never does).</summary>
    public static bool DriveUntil(Func<bool> done, float seconds = 60)
    {
        Input.SetMouse(true, Commands.EmptySpot);
        bool ok = false;
        for (int i = 0; i < seconds / Time.fixedDeltaTime && !(ok = done()); i++) Host.Frame();
        Input.SetMouse(false, Commands.EmptySpot);
        Host.Frame();
        return ok;
    }
}
