// Stand-in for the Unity 4 engine (UnityEngine): time, input set by the host, PlayerPrefs kept in a
// file, level loading through a host hook, the console log, a top-down camera, and audio, renderers
// and texts that keep the values set on them. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97 }

    public static class Input
    {
        static bool held, wasHeld, wantHeld;
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        /// <summary>Host-side: the pointer button from the next frame on.</summary>
        public static void SetMouseButton(bool pressed) { wantHeld = pressed; }
        /// <summary>Host-side: a key pressed for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        internal static void BeginFrame()
        {
            wasHeld = held;
            held = wantHeld;
            keysUp.Clear();
            keysUp.UnionWith(keysDown);
            keysDown.Clear();
            keysDown.UnionWith(keysNext);
            keysNext.Clear();
        }
        internal static void EndFrame() { }
        internal static void Reset() { held = wasHeld = wantHeld = false; keysNext.Clear(); keysDown.Clear(); keysUp.Clear(); }

        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always read false here, unlike in Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        /// <summary>
        /// An enum name in any letter case is accepted, and an unknown name gives false, where
        /// Unity throws an ArgumentException for a key name it does not know.
        /// </summary>
        public static bool GetKeyDown(string name)
        {
            return Enum.TryParse(name, true, out KeyCode key) && keysDown.Contains(key);
        }
    }

    /// <summary>Kept in a file (PlayerPrefs.FilePath), written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".billiards", "playerprefs.txt");

        /// <summary>Host-side: where the values are kept.</summary>
        public static string FilePath { get { return path; } set { path = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        /// <summary>
        /// Runs after each change, so every Set and DeleteAll goes to disk at once; Unity keeps
        /// changes in memory until PlayerPrefs.Save or quitting.
        /// </summary>
        static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Write(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); Write(); }
        public static void SetString(string key, string value) { Values[key] = value; Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
        /// <summary>Host-side: every key and its value.</summary>
        public static IEnumerable<KeyValuePair<string, string>> All { get { return Values; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>Host-side: builds the named scene after the old one is cleared.</summary>
        public static Action<string> levelBuilder;
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
    }

    /// <summary>Writes to the console; a run of the same message is printed once with its count.</summary>
    public static class Debug
    {
        static string last;
        static int repeats;
        public static TextWriter Out = Console.Out;

        static void Write(string text)
        {
            if (text == last) { repeats++; return; }
            Flush();
            last = text;
            Out.WriteLine(text);
        }
        /// <summary>Prints the count of a run of repeated messages.</summary>
        public static void Flush()
        {
            if (repeats > 0) Out.WriteLine("  (x" + (repeats + 1) + ")");
            repeats = 0;
            last = null;
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        // Editor gizmos: nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Looks straight down (-y) on the x-z plane; one screen pixel is unitsPerPixel world units.</summary>
    public class Camera : Behaviour
    {
        public float pixelWidth = 720, pixelHeight = 1280, unitsPerPixel = 1;

        /// <summary>
        /// The object must be active, but the Camera component is not checked for being enabled,
        /// whereas Unity's main skips a disabled camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2) * unitsPerPixel, c.y - p.z, c.z + (p.y - pixelHeight / 2) * unitsPerPixel);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / unitsPerPixel + pixelWidth / 2, (w.z - c.z) / unitsPerPixel + pixelHeight / 2, c.y - w.y);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.down);
        }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps what it was told to play (played) and its volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        /// <summary>
        /// This is false by default here, while a new Unity AudioSource has playOnAwake set to
        /// true.
        /// </summary>
        public bool playOnAwake;
        public readonly List<string> played = new List<string>();
        void Awake() { if (playOnAwake) Play(); }
        public void PlayOneShot(AudioClip clip) { played.Add(clip == null ? "(none)" : clip.name); }
        public void Play() { if (clip != null) played.Add(clip.name); }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4 }

    public class TextMesh : Component
    {
        public string text;
        public float lineSpacing = 1;
        public TextAnchor anchor;
        public Color color = Color.white;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
