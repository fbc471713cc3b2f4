using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes as the player does and types the example's commands. The engine is
/// one for the process, so tests run one at a time; each starts from a fresh install.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>What the engine reported since the test began (or since Log.Clear()).</summary>
    protected static readonly List<string> Log = new List<string>();

    static GameTest()
    {
        Scenes.Register();
        Host.Reported += Log.Add;
    }

    protected GameTest()
    {
        Host.Reset();
        Log.Clear();
    }

    /// <summary>A script that threw fails the test, though Unity would only log it.</summary>
    public void Dispose() => Assert.Empty(Host.Errors);

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Starts the game at Splash, with the prefs of a fresh install plus the given ones.</summary>
    protected static void Launch(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Host.LoadScene("Splash");
    }

    /// <summary>Quits and starts again at Splash with the prefs saved to a file and loaded back.</summary>
    protected static void Relaunch()
    {
        var file = Path.GetTempFileName();
        Host.SavePrefs(file);
        Host.Reset();
        Host.LoadPrefs(file);
        File.Delete(file);
        Log.Clear();
        Host.LoadScene("Splash");
    }

    /// <summary>Splash's singletons of a game launched before (its defaults plus the given prefs), then the named scene.</summary>
    protected static void Open(string scene, params (string key, int value)[] prefs)
    {
        Launch();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Relaunch();
        Host.LoadScene(scene);
    }

    /// <summary>Types commands into the example; each must print nothing of its own.</summary>
    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Assert.Equal("", Program.Run(command));
    }

    /// <summary>Opens level n from the map, as the game does: its button, then the loader; Start has run.</summary>
    protected static void Play(int n, params (string key, int value)[] prefs)
    {
        Open("Levels", new[] { ("LevelSettings155", 1), ("Level" + n, 1), ("LevelLock" + n, 1), ("LevelInteractable" + n, 1) }.Concat(prefs).ToArray());
        Do("click LevelButton" + n, "touch LoadLevel", "wait 0.1");
        Assert.Equal("Level" + n, Scene);
        Log.Clear();
    }

    protected static bool Shown(string name) => Find(name).activeInHierarchy;

    protected static GameObject Find(string name) => Host.Find(name);

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
}
