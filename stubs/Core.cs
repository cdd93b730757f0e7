// Stand-in for the Unity engine's object model (UnityEngine), written for this project so that its
// scripts run without Unity: objects, components, transforms, the script lifecycle, coroutines and
// Invoke, and the frame loop that the host calls. It is not an engine and renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // Only whole game objects are destroyed here.
        public static void Destroy(Object obj) { Engine.Destroy((GameObject)obj); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.Copy(source, null);
            Engine.Sync(copy);
            return (T)(original is GameObject ? copy : (Object)copy.components[source.components.IndexOf((Component)(Object)original)]);
        }

        public static T FindObjectOfType<T>() where T : Object { return Engine.Active<T>().FirstOrDefault(); }
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(transform = new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.Walk().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, on, started;

        public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }

        // As in Unity, a method that does not take as many arguments as given is not started.
        public void StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            if (m.GetParameters().Length != (value == null ? 0 : 1)) { Debug.Log("coroutine " + methodName + " not started"); return; }
            Engine.Run(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awake = copy.on = copy.started = false;
            return copy;
        }
    }

    /// <summary>A plain hierarchy: a child is offset from its parent's position, not rotated or scaled by it.</summary>
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount { get { return children.Count; } }
        public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } set { localPosition = parent == null ? value : value - parent.position; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 right { get { return localRotation * new Vector3(1, 0, 0); } }
        public Transform GetChild(int index) { return children[index]; }
        public void Translate(float x, float y, float z) { position += localRotation * new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        // Keeps the world position, as the parent setter does.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
            Engine.Sync(gameObject);
        }

        internal IEnumerable<Transform> Walk() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Walk())); }
    }

    /// <summary>The host's side of the stand-in: the frame loop, the scene's objects and message sending.</summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static string pendingScene;
        static bool loading;
        static int frame;

        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public int frame; }

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
        public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }
        public static T[] Active<T>() { return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray(); }

        /// <summary>Calls a message such as "Awake" or "OnValidate" where the object's class or a base declares it, private or not.</summary>
        public static void Send(object target, string message)
        {
            MethodInfo m = Method(target.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) m.Invoke(target, null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethods(all).FirstOrDefault(x => x.Name == name);
                if (m != null) return m;
            }
            return null;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (b.on && b.started && b.gameObject.activeInHierarchy) Send(b, message);
        }

        /// <summary>Awake and OnEnable for what has become active, OnDisable for what has not.</summary>
        internal static void Sync(GameObject root)
        {
            if (loading || root.destroyed) return;
            foreach (Transform t in root.transform.Walk())
                foreach (MonoBehaviour b in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (t.gameObject.activeInHierarchy && !b.awake) { b.awake = true; Send(b, "Awake"); }
                    if (t.gameObject.activeInHierarchy != b.on) { b.on = !b.on; Send(b, b.on ? "OnEnable" : "OnDisable"); }
                }
        }

        internal static void Destroy(GameObject root)
        {
            foreach (Transform t in root.transform.Walk().Reverse())
            {
                foreach (MonoBehaviour b in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (b.on) { b.on = false; Send(b, "OnDisable"); }
                    if (b.awake) Send(b, "OnDestroy");
                }
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            root.transform.SetParent(null);
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            for (int i = 0; i < source.transform.childCount; i++) Copy(source.transform.GetChild(i).gameObject, copy.transform);
            copy.SetActive(source.activeSelf);
            return copy;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            if (Step(r)) routines.Add(r);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator) { r.stack.Push((IEnumerator)top.Current); continue; }
                WaitForSeconds w = top.Current as WaitForSeconds;
                r.wait = w != null ? (object)(Time.time + w.seconds) : top.Current;
                r.frame = frame;
                return true;
            }
            return false;
        }

        static bool Ready(Routine r)
        {
            AsyncOperation op = r.wait as AsyncOperation;
            return r.wait is float ? Time.time >= (float)r.wait : op != null ? op.isDone : frame > r.frame;
        }

        /// <summary>One frame: a fixed step of time scaled by Time.timeScale, then the scene load asked for during it.</summary>
        public static void Frame()
        {
            frame++;
            // Every frame here is exactly one 0.02 s step times timeScale, with one FixedUpdate,
            // and none while timeScale is 0. In Unity, deltaTime varies from frame to frame, and
            // FixedUpdate can run zero or several times in a frame.
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (AsyncOperation op in loads.ToList())
            {
                op.isDone = op.progress >= 0.9f;
                op.progress = op.isDone ? 1 : Math.Min(0.9f, op.progress + 0.15f);
                if (op.isDone) { loads.Remove(op); pendingScene = op.scene; }
            }
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (!b.started && b.on) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach (Rigidbody body in Active<Rigidbody>()) body.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (var call in invokes.Where(c => Time.time >= c.Item3).ToList())
            {
                invokes.Remove(call);
                if (!call.Item1.gameObject.destroyed) Send(call.Item1, call.Item2);
            }
            foreach (Routine r in routines.ToList())
                if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy || Ready(r) && !Step(r)) routines.Remove(r);
            Each("LateUpdate");
            Input.EndFrame();
            if (pendingScene != null) Load();
        }

        static void Load()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) Destroy(g);
            routines.Clear();
            invokes.Clear();
            loads.Clear();
            SceneManagement.SceneManager.active = scene;
            Time.timeSinceLevelLoad = 0;
            loading = true;
            SceneManagement.SceneManager.build(scene);
            loading = false;
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) Sync(g);
        }
    }
}
