// Stand-in for iTween: MoveTo, ScaleTo, RotateTo, ColorTo and ValueTo tween over "time" seconds on
// the target, call "onupdate" with the value and, when done, "oncomplete" on "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeOutExpo, easeOutBack, easeInOutBack, easeOutBounce, easeOutElastic }

    string kind;
    Hashtable args;
    float elapsed, duration;
    Vector3 from, to;
    Color[] fromColors;
    float fromValue, toValue;
    bool local;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // An odd count leaves the last argument out here, where iTween logs an error and returns
        // null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }

    static void Launch(GameObject target, Hashtable given, string kind)
    {
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in given) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        // Each call adds another component, so two tweens of one kind on an object both run here,
        // while iTween stops the earlier one.
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // "delay", "speed" and "looptype" are ignored here, unlike iTween.
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.Begin();
    }

    void Begin()
    {
        Transform t = transform;
        switch (kind)
        {
            case "move":
                from = local ? t.localPosition : t.position;
                to = Target("position", from);
                break;
            case "scale":
                from = t.localScale;
                to = Target("scale", from);
                break;
            case "rotate":
                from = local ? t.localEulerAngles : t.eulerAngles;
                to = Target("rotation", from);
                for (int i = 0; i < 3; i++) SetAxis(ref to, i, Axis(from, i) + Mathf.DeltaAngle(Axis(from, i), Axis(to, i)));
                break;
            case "color":
                Component[] parts = Paintable();
                fromColors = new Color[parts.Length];
                for (int i = 0; i < parts.Length; i++) fromColors[i] = GetColor(parts[i]);
                break;
            case "value":
                // A missing "from" or "to" converts to 0 here, and a missing "onupdate" only skips
                // the callback. iTween's ValueTo logs an error and starts nothing.
                fromValue = Convert.ToSingle(args["from"]);
                toValue = Convert.ToSingle(args["to"]);
                break;
        }
    }

    Vector3 Target(string key, Vector3 current)
    {
        Vector3 v = args.ContainsKey(key) ? (Vector3)args[key] : current;
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    static void SetAxis(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }

    Component[] Paintable()
    {
        System.Collections.Generic.List<Component> list = new System.Collections.Generic.List<Component>();
        foreach (Component c in gameObject.GetComponentsInChildren<Component>(true))
            if (c is tk2dSprite || c is TextMesh || c is Renderer) list.Add(c);
        return list.ToArray();
    }

    static Color GetColor(Component c)
    {
        if (c is tk2dSprite s) return s.color;
        if (c is TextMesh m) return m.color;
        return ((Renderer)c).material.color;
    }

    static void SetColor(Component c, Color color)
    {
        if (c is tk2dSprite s) s.color = color;
        else if (c is TextMesh m) m.color = color;
        else ((Renderer)c).material.color = color;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        // The default ease here is easeOutQuad, where iTween uses easeOutExpo. An ease type given
        // as a string fails this cast, where iTween parses it.
        float e = Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad, p);
        Apply(e);
        if (p >= 1)
        {
            Destroy(this);
            if (args.ContainsKey("oncomplete"))
            {
                GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
                receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
            }
        }
    }

    void Apply(float e)
    {
        Vector3 v = from + (to - from) * e;
        switch (kind)
        {
            case "move": if (local) transform.localPosition = v; else transform.position = v; break;
            case "scale": transform.localScale = v; break;
            case "rotate": if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
            case "color":
                Component[] parts = Paintable();
                for (int i = 0; i < parts.Length && i < fromColors.Length; i++)
                {
                    Color a = fromColors[i], b = a;
                    if (args.ContainsKey("r")) b.r = Convert.ToSingle(args["r"]);
                    if (args.ContainsKey("g")) b.g = Convert.ToSingle(args["g"]);
                    if (args.ContainsKey("b")) b.b = Convert.ToSingle(args["b"]);
                    if (args.ContainsKey("a")) b.a = Convert.ToSingle(args["a"]);
                    SetColor(parts[i], new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e));
                }
                break;
            case "value":
                if (args.ContainsKey("onupdate"))
                {
                    GameObject receiver = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
                    receiver.SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * e);
                }
                break;
        }
    }

    static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2 - t);
            case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
            case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeInOutBack:
                float s2 = s * 1.525f;
                t *= 2;
                if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                t -= 2; return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            case EaseType.easeOutElastic:
                if (t <= 0 || t >= 1) return t;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
            default: return t;
        }
    }
}
