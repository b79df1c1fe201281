// Stand-in for the Unity 4 engine (UnityEngine): objects, components and a plain frame loop
// (Awake, OnEnable, Start, Update, coroutines, Destroy, level loads). Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static void Destroy(Object obj) { if ((object)obj != null) Engine.pendingDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Returns the bare name, where Unity's ToString also adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            transform.name = name;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == before[i]) continue;
                foreach (Component c in tree[i].components.ToArray())
                {
                    if (now) Engine.Activate(c);
                    else if (c is Behaviour b && b.enabled) Engine.Call(c, "OnDisable");
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            // An object with no receiving method is skipped silently here, where Unity's default
            // option logs an error.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, while Unity's Find also takes a path of parent and
            // child names split by slashes.
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        internal bool awoken, started;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && awoken)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            // A method that does not exist gives a null routine, which fails at its first step
            // here; Unity logs an error and starts nothing.
            return StartCoroutine((IEnumerator)Engine.Call(this, methodName, value));
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.Advance(co);
            if (co.stack.Count > 0) Engine.coroutines.Add(co);
            return co;
        }
    }

    /// <summary>The host's side of the stand-in: runs frames and loads scenes.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingLevel;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every live object, active or not.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            // Bodies move once per frame by the frame's length, not in fixed steps as in Unity.
            foreach (Rigidbody body in Behaviours<Rigidbody>()) body.Integrate(deltaTime);
            Physics.TriggerStay();
            foreach (Behaviour b in Behaviours<Behaviour>())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) { b.started = true; Call(b, "Start"); }
            // FixedUpdate and LateUpdate are never called by this loop, unlike Unity.
            foreach (Behaviour b in Behaviours<Behaviour>())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner.gameObject.activeInHierarchy || co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (Time.time + 1e-5f < co.waitUntil) continue;
                Advance(co);
                if (co.stack.Count == 0) coroutines.Remove(co);
            }
            EndFrame();
            Input.EndFrame();
        }

        static List<T> Behaviours<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T t) list.Add(t);
            return list;
        }

        static void EndFrame()
        {
            foreach (Object o in pendingDestroy.ToArray()) Kill(o);
            pendingDestroy.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in objects.ToArray())
                    if (!go.keepOnLoad && (go.transform.parent == null || !Root(go).keepOnLoad)) Kill(go);
                coroutines.RemoveAll(c => c.owner.destroyed);
                Application.loadedLevelName = level;
                if (Application.levelBuilder != null) Application.levelBuilder(level);
            }
        }

        static GameObject Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        static void Kill(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform.Tree().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToArray())
                    {
                        // OnDestroy needs Start to have run here, where Unity calls it on any
                        // component whose object was ever active.
                        if (!c.destroyed && c.started) Call(c, "OnDestroy");
                        c.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (o is Component comp)
            {
                if (!comp.destroyed) Call(comp, "OnDestroy");
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
        }

        /// <summary>Removes every object, coroutine and pending load, and resets the clock.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingLevel = null;
            Time.time = 0;
            Input.Reset();
        }

        static bool loading;

        /// <summary>Host-side: while a scene is built, Awake and OnEnable wait, as the fields are not yet set.</summary>
        public static void BeginLoad() { loading = true; }

        /// <summary>Host-side: the scene is built; Awake and OnEnable run on every active component.</summary>
        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Activate(c);
        }

        internal static void Activate(Component c)
        {
            if (loading) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                // Any other yielded value, a Coroutine included, resumes next frame here, while
                // Unity waits for a yielded Coroutine to finish.
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                else co.waitUntil = 0;
                return;
            }
        }

        /// <summary>Calls a method by name on a component, private ones too, as the engine's messages do.</summary>
        public static object Call(Component target, string methodName, object value = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
                        .OrderBy(m => value == null ? m.GetParameters().Length : -m.GetParameters().Length).FirstOrDefault();
                methods[(type, methodName)] = method;
            }
            if (method == null) return null;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            // An exception from the method escapes and ends the frame here, while Unity logs it
            // and goes on with the next call.
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>What physics does on a contact: OnCollisionEnter on both, each with the other.</summary>
        public static void Contact(GameObject a, GameObject b)
        {
            a.SendMessage("OnCollisionEnter", new Collision(b));
            b.SendMessage("OnCollisionEnter", new Collision(a));
        }

        /// <summary>What physics does when a body enters a trigger collider.</summary>
        public static void Trigger(GameObject body, Collider trigger)
        {
            body.SendMessage("OnTriggerEnter", trigger);
        }
    }
}
