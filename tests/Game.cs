// Test helper: starts a scene the way the host does, on fresh saved data, and runs host commands.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    /// <summary>Fresh PlayerPrefs and save data, then the named scene.</summary>
    public static void Start(string scene, params (string key, int value)[] prefs)
    {
        Debug.Out = TextWriter.Null;
        Engine.Clear();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "billiards-test-prefs.txt");
        PlayerPrefs.DeleteAll();
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Restart(scene);
    }

    /// <summary>As if the program were started again on the same saved data.</summary>
    public static void Restart(string scene)
    {
        Engine.Clear();
        typeof(SaveLoad).GetField("saveData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Application.levelBuilder = Scenes.Build;
        Application.LoadLevel(scene);
        Engine.Step(0);
        Frames(1);
    }

    public static void Frames(int n) { for (; n > 0; n--) Engine.Step(1f / 60f); }

    /// <summary>Host commands, one a line, as typed into the example program.</summary>
    public static void Run(params string[] lines) { foreach (string l in lines) Program.Run(l); }

    public static T Get<T>(string objectName) where T : Component { return Scene.Named(objectName).GetComponent<T>(); }
}
