/*
 * Shared base for every game test class: the static constructor runs once to point saved data at a
 * temporary folder per process, silence console output and register the scenes. Each test's
 * constructor resets the engine host, and Dispose fails the test if any script exception was
 * counted, reporting the logged lines that start with "Error". The helpers look objects up by path
 * and advance one frame after each tap or press, so callers can assert the result straight away.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh through the start's own scenes; a script exception fails it.
public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        // Adding the process id keeps separate test processes from writing to the same saved-data
        // folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        Console.SetOut(TextWriter.Null);
        Scenes.Register();
    }

    protected GameTest()
    {
        // Passes false where Restart passes true, the flag that Restart's comment ties to keeping
        // the saved PlayerPrefs file.
        EngineHost.Reset(false);
    }

    public void Dispose()
    {
        Assert.True(EngineHost.exceptions == 0, string.Join("\n", EngineHost.log.FindAll(line => line.StartsWith("Error"))));
    }

    protected static void Load(string scene)
    {
        EngineHost.LoadScene(scene);
        EngineHost.Frame();
    }

    // A fresh launch that keeps the saved PlayerPrefs file.
    protected static void Restart(string scene)
    {
        EngineHost.Reset(true);
        Load(scene);
    }

    // Finds inactive objects too, below an active root.
    protected static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject root = GameObject.Find(parts[0]);
        // For "a/b/c" the parts are "a" and "b/c": only the root is found by GameObject.Find, and
        // the rest is resolved by Transform.Find below it. A root or child that does not exist
        // ends in a NullReferenceException.
        return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
    }

    protected static T Get<T>(string path) where T : Component
    {
        return Find(path).GetComponent<T>();
    }

    protected static void Tap(string path)
    {
        EngineHost.Tap(Find(path));
        EngineHost.Frame();
    }

    protected static void Press(string path, bool pressed)
    {
        if (pressed) EngineHost.Press(Find(path));
        else EngineHost.Release(Find(path));
        EngineHost.Frame();
    }

    protected static bool Logged(string text)
    {
        return EngineHost.log.Exists(line => line.Contains(text));
    }
}
