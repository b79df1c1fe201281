// The host: plays the engine's part. It builds the scene named on the command line, then reads one
// command a line from standard input and runs frames, input and physics events for the game.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const float Frame = 1f / 60f;

    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <title|NineBall|EightBall|Select|challenge>");
            return 2;
        }
        Application.levelBuilder = level => { Console.WriteLine("[scene] " + level); Scenes.Build(level); };
        Application.LoadLevel(args[0]);
        Engine.Step(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line.Trim()); }
            catch (Exception e) { Debug.Flush(); Console.WriteLine("error: " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }
        }
        Debug.Flush();
        return 0;
    }

    /// <summary>Runs one command; see README for the list.</summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Debug.Flush();
        Console.WriteLine("> " + line);
        switch (w[0])
        {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0; i--) Engine.Step(Frame);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
                break;
            case "press": Input.SetMouseButton(true); break;
            case "release": Input.SetMouseButton(false); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "click": Click(Find(w[1]), w[2], w.Length > 3 ? int.Parse(w[3]) : (object)null); break;
            case "set": Set(w[1], w[2]); break;
            case "pocket": Pocket(Find(w[1]), w.Length > 2 ? Find(w[2]) : null); break;
            case "hit": Engine.Contact(Find(w[1]), Find(w[2])); break;
            case "show": Console.WriteLine(Show(w[1])); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All.OrderBy(kv => kv.Key)) Console.WriteLine(kv.Key + " = " + kv.Value);
                break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
        Debug.Flush();
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        GameObject go = Scene.Named(name);
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    /// <summary>
    /// What a tk2dButton does when tapped: nothing while it is off, hidden or off the screen; otherwise the message
    /// goes to its target object (its own object when none is set), or to the nearest parent that has the method.
    /// </summary>
    static void Click(GameObject target, string method, object arg)
    {
        tk2dButton button = target.GetComponent<tk2dButton>();
        if (!target.activeInHierarchy || (button != null && !button.enabled))
        {
            Console.WriteLine("(" + target.name + " is off)");
            return;
        }
        // A tap lands on the screen (720 wide): a button slid out of view is not reached.
        if (button != null && Mathf.Abs(target.transform.position.x - Camera.main.transform.position.x) > 360)
        {
            Console.WriteLine("(" + target.name + " is off the screen)");
            return;
        }
        // As in the scene, a button may send to another object than its own (tk2dButton.targetObject).
        if (button != null && button.targetObject != null) target = button.targetObject;
        for (Transform t = target.transform; t != null; t = t.parent)
            if (t.gameObject.GetComponentsInChildren<MonoBehaviour>(true).Any(c => c.gameObject == t.gameObject && c.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null))
            {
                t.gameObject.SendMessage(method, arg);
                return;
            }
        Console.WriteLine("(nothing on " + target.name + " has " + method + ")");
    }

    /// <summary>A ball drops: it enters the pocket's triggers, then falls below the table.</summary>
    static void Pocket(GameObject ball, GameObject pocket)
    {
        pocket = pocket ?? Scene.Named("Hole0");
        foreach (Collider trigger in pocket.GetComponentsInChildren<Collider>(false))
            if (trigger.isTrigger) Engine.Trigger(ball, trigger);
        Rigidbody body = ball.rigidbody;
        ball.transform.position = new Vector3(pocket.transform.position.x, -400, pocket.transform.position.z);
        body.velocity = Vector3.zero;
    }

    /// <summary>What the scene editor does: sets a field (a number, true/false or text).</summary>
    static void Set(string path, string value)
    {
        int dot = path.LastIndexOf('.');
        object target = Resolve(path.Substring(0, dot));
        object old = Scene.Get(target, path.Substring(dot + 1));
        object v = old is bool ? bool.Parse(value) : old is int ? int.Parse(value) : old is float ? F(value) : (object)value;
        Scene.Set(target, path.Substring(dot + 1), v);
    }

    /// <summary>OBJECT.Component.member, or OBJECT.member for the object's own (transform.position, ...).</summary>
    public static string Show(string path)
    {
        return path + " = " + Text(Resolve(path));
    }

    static object Resolve(string path)
    {
        string[] p = path.Split('.');
        object target = Find(p[0]);
        Component component = ((GameObject)target).GetComponentsInChildren<Component>(true)
            .FirstOrDefault(c => (object)c.gameObject == target && c.GetType().Name == p[1]);
        int i = 1;
        if (component != null) { target = component; i = 2; }
        for (; i < p.Length; i++) target = Scene.Get(target, p[i]);
        return target;
    }

    static string Text(object v)
    {
        if (v is string s) return s;
        if (v is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
        if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
