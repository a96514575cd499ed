// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI); no Unity runs here. It holds the
// members that the game scripts call, in plain form, and the frame loop (Engine) that the host
// example drives: a scene of live objects whose behaviours get Awake, Start, Update, LateUpdate and
// OnTriggerEnter by name, Invoke on game time, box overlaps as triggers, and scene loads that take
// effect after the frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed or missing object tests false.
        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Only a GameObject can be cloned here. Unity also clones a component passed as the
        /// original, through its GameObject, and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var g = Clone(original as GameObject, null);
            Engine.roots.Add(g);
            g.transform.position = position;
            g.transform.localEulerAngles = rotation.eulerAngles;
            Engine.Wake(g);
            return g as T;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var g = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, activeSelf = original.activeSelf };
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (var c in original.components)
            {
                g.components.Add(c.Copy(g));
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, g.transform);
            }
            return g;
        }

        /// <summary>
        /// Destruction is immediate and takes only a GameObject. Unity also destroys single
        /// components, and destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var g = (GameObject)obj;
            if (g.transform.parent != null)
            {
                g.transform.parent.children.Remove(g.transform);
            }
            Engine.roots.Remove(g);
            foreach (var d in Engine.Tree(g))
            {
                d.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        // When the object was last activated: FindGameObjectWithTag returns the earliest.
        internal long order;

        /// <summary>
        /// A new object here joins no scene until it is added to Engine.roots or parented. In
        /// Unity, new GameObject puts it in the active scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            order = ++Engine.count;
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value && !activeSelf)
            {
                order = ++Engine.count;
            }
            activeSelf = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Any tag string works here. Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.All().Where(g => g.tag == tag && g.activeInHierarchy).OrderBy(g => g.order).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy(GameObject g)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = g;
            c.awoken = c.started = false;
            return c;
        }

        public override string ToString()
        {
            return gameObject.name + " (" + GetType().Name + ")";
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        /// <summary>
        /// Only parent positions add up here: parent rotation and scale are ignored, unlike in
        /// Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            localEulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(t => t.gameObject.name == name);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Engine.now + time));
        }

        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Boxes overlap without rotation, and any two enabled colliders raise OnTriggerEnter.
        /// Unity needs a trigger collider and a Rigidbody on one side.
        /// </summary>
        internal bool Touches(Collider other)
        {
            var d = transform.position - other.transform.position;
            var reach = (size + other.size) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Light : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying never turns false again, unlike in Unity, where it does when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionZ = 8,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;

        // Moves the body as its controller would; frozen axes stay.
        public void MovePosition(Vector3 position)
        {
            var p = transform.position;
            transform.position = new Vector3(
                constraints.HasFlag(RigidbodyConstraints.FreezePositionX) ? p.x : position.x,
                position.y,
                constraints.HasFlag(RigidbodyConstraints.FreezePositionZ) ? p.z : position.z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = Distance(current, target);
            return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return Engine.step * timeScale; }
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKey(string name)
        {
            return Engine.held.Contains(name);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.released.Contains(key.ToString().ToLowerInvariant());
        }
    }

    public static class Application
    {
        public static int loadedLevel
        {
            get { return Array.IndexOf(Engine.scenes, Engine.scene); }
        }

        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }

        public static void LoadLevel(int index)
        {
            Engine.pending = Engine.scenes[index];
        }

        public static void Quit()
        {
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in Engine.prefs, which Host.Start clears. Unity saves them across runs.
        /// </summary>
        public static int GetInt(string key)
        {
            int value;
            return Engine.prefs.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Engine.prefs[key] = value;
        }
    }

    /// <summary>
    /// Unity's own part, which no script calls: the scene, its loads and the frame loop. The host
    /// sets the scene names and the builder, then runs the frames.
    /// </summary>
    public static class Engine
    {
        public const float step = 1f / 30;
        public static string[] scenes = new string[0];
        public static Action<string> build;
        public static string scene, pending;
        public static bool quit;
        public static double now;
        public static readonly List<GameObject> roots = new List<GameObject>();
        public static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static readonly HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();
        internal static long count;
        internal static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        static bool loading;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(Tree);
        }

        public static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }

        // Clears the scene, has the host build the named one, then wakes it.
        public static void Load(string name)
        {
            foreach (var g in roots.ToList())
            {
                Object.Destroy(g);
            }
            invokes.Clear();
            touching.Clear();
            scene = name;
            pending = null;
            loading = true;
            build(name);
            loading = false;
            foreach (var g in roots.ToList())
            {
                Wake(g);
            }
        }

        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy)
            {
                return;
            }
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var t in g.transform.children.ToList())
            {
                Wake(t.gameObject);
            }
        }

        public static void Frame()
        {
            var live = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var message in new[] { "Update", "LateUpdate" })
            {
                foreach (var b in live.Where(b => b.gameObject && b.isActiveAndEnabled && b.started))
                {
                    Call(b, message);
                }
            }
            // Trigger messages come after LateUpdate here. Unity runs physics and its triggers
            // before Update.
            Triggers();
            now += Time.deltaTime;
            foreach (var i in invokes.Where(i => i.Item3 <= now + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.Item1.gameObject)
                {
                    Call(i.Item1, i.Item2);
                }
            }
            if (pending != null)
            {
                Load(pending);
            }
        }

        // OnTriggerEnter goes to both objects once each time two enabled colliders come to overlap.
        static void Triggers()
        {
            var colliders = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var seen = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].Touches(colliders[j]))
                    {
                        seen.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            Enter(colliders[i], colliders[j]);
                            Enter(colliders[j], colliders[i]);
                        }
                    }
                }
            }
            touching = seen;
        }

        static void Enter(Collider to, Collider other)
        {
            if (to.gameObject && other.gameObject && to.enabled && other.enabled)
            {
                foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(b, "OnTriggerEnter", other);
                }
            }
        }

        // Calls a message by name, private methods too; an exception is logged as Unity does.
        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m;
            if (!methods.TryGetValue((b.GetType(), name), out m))
            {
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    /// <summary>
    /// onClick is a plain Action that the scene sets. In Unity it is a UnityEvent that takes
    /// listeners.
    /// </summary>
    public class Button : Component
    {
        public bool interactable = true;
        // What the scene wires to the button.
        public Action onClick;
    }
}
