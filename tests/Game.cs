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

    /// <summary>Press at one screen point, drag to another, release: a touch shot or a placement.</summary>
    public static void Drag(int x1, int y1, int x2, int y2)
    {
        Run("mouse " + x1 + " " + y1, "press", "frames 2", "mouse " + x2 + " " + y2, "frames 2", "release", "frames 3");
    }

    /// <summary>A touch shot from the cue ball toward a world point: press on the ball, drag away.</summary>
    public static void ShootToward(Vector3 target, float length = 180, string cueBall = "Ball0")
    {
        Vector3 cue = Scene.Named(cueBall).transform.position;
        Vector3 dir = target - cue;
        dir.y = 0;
        dir = dir.normalized;
        int x = (int)(cue.x + 360), y = (int)(cue.z + 640);
        Drag(x, y, x - (int)(dir.x * length), y - (int)(dir.z * length));
    }

    /// <summary>Runs frames until the condition holds; false if it never did.</summary>
    public static bool Until(System.Func<bool> condition, int maxFrames = 1200)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            Frames(1);
        }
        return condition();
    }
}
