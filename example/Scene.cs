// Helpers for the scene builders: make objects, set values as a scene file would, and fill every
// reference the scene leaves to art (sprites, texts, markers) with a blank placeholder object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, int layer = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        go.layer = layer;
        return go;
    }

    /// <summary>A component that the other objects of the scene refer to (one per type).</summary>
    public static T Single<T>(string name, GameObject parent = null) where T : Component, new()
    {
        T c = Obj(name, parent).AddComponent<T>();
        shared[typeof(T)] = c;
        return c;
    }

    public static T New<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    /// <summary>Sets a serialized field, private ones too.</summary>
    public static void Set(object target, string field, object value)
    {
        FieldInfo f = Find(target.GetType(), field);
        if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + field);
        f.SetValue(target, value);
    }

    public static object Get(object target, string member)
    {
        FieldInfo f = Find(target.GetType(), member);
        if (f != null) return f.GetValue(target);
        PropertyInfo p = target.GetType().GetProperty(member, Fields);
        if (p == null) throw new ArgumentException(target.GetType().Name + " has no member " + member);
        return p.GetValue(target);
    }

    static FieldInfo Find(Type t, string field)
    {
        for (; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    /// <summary>The object of that name, an active one first; NAME#N is the Nth active one.</summary>
    public static GameObject Named(string name)
    {
        int hash = name.IndexOf('#');
        if (hash > 0)
            return Engine.Objects.Where(o => o.name == name.Substring(0, hash) && o.activeInHierarchy).Skip(int.Parse(name.Substring(hash + 1)) - 1).FirstOrDefault();
        return Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    /// <summary>
    /// Gives every serialized field the scene leaves empty what the engine's loader would: empty
    /// arrays, lists and strings, and for a reference a placeholder object (or the scene's Main
    /// one of that type).
    /// </summary>
    public static void FillAll()
    {
        HashSet<Component> done = new HashSet<Component>();
        for (bool more = true; more;)
        {
            more = false;
            foreach (GameObject go in Engine.Objects.ToList())
                foreach (Component c in go.GetComponentsInChildren<Component>(true).Where(x => x.gameObject == go).ToList())
                    if (done.Add(c)) { Fill(c); more = true; }
        }
        shared.Clear();
    }

    static bool Serialized(FieldInfo f)
    {
        return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && f.GetCustomAttribute<NonSerializedAttribute>() == null;
    }

    static void Fill(Component c)
    {
        if (c.GetType().Assembly == typeof(Component).Assembly) return;
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly).Where(Serialized))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                string name = c.gameObject.name + "." + f.Name;
                if (ft == typeof(string)) { if (v == null) f.SetValue(c, ""); }
                else if (ft.IsArray)
                {
                    Array a = (Array)v ?? Array.CreateInstance(ft.GetElementType(), 0);
                    for (int i = 0; i < a.Length; i++)
                        if (Missing(a.GetValue(i)) && Fillable(ft.GetElementType()))
                            a.SetValue(Make(ft.GetElementType(), name + "[" + i + "]", c.gameObject) ?? a.GetValue(i), i);
                    f.SetValue(c, a);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(c, Activator.CreateInstance(ft)); }
                else if (Fillable(ft) && Missing(v)) f.SetValue(c, Make(ft, name, c.gameObject) ?? v);
            }
    }

    static bool Missing(object v) { return v == null || (v is UnityEngine.Object o && o == null); }

    static bool Fillable(Type t) { return typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(UnityEngine.Object) && t != typeof(Component) && t != typeof(MonoBehaviour); }

    static object Make(Type t, string name, GameObject owner)
    {
        if (t == typeof(GameObject)) return Obj(name, owner);
        if (typeof(Component).IsAssignableFrom(t))
        {
            Component own = owner.GetComponentsInChildren<Component>(true).FirstOrDefault(x => x.gameObject == owner && t.IsInstanceOfType(x));
            if (own != null && t != typeof(Transform)) return own;
            if (shared.TryGetValue(t, out Component s)) return s;
            if (t == typeof(Camera) && Camera.main != null) return Camera.main;
            // A game script left empty stays null, as in the engine; only the banners are art.
            if (t.Assembly == typeof(GameMaster).Assembly && t != typeof(AchSpriteAnim) && t != typeof(MultipleAchAnim)) return null;
            GameObject go = Obj(name, owner);
            return t == typeof(Transform) ? go.transform : go.AddComponent(t);
        }
        UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
        o.name = name;
        return o;
    }

    /// <summary>Named empty clips: art and sound are blank placeholders.</summary>
    public static AudioClip[] Clips(params string[] names)
    {
        return names.Select(n => new AudioClip { name = n }).ToArray();
    }
}
