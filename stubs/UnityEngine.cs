// Stand-in for the Unity engine (namespace UnityEngine): game objects and components, the player loop with
// its messages, coroutines and invokes, scenes, input, time, preferences and audio volume. A plain stand-in
// that lets the scripts run, not a rebuild: nothing is rendered and there is no physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly int scene = Host.sceneId;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation here only wakes objects not yet awoken, and OnEnable and OnDisable are never
        /// sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Host.building && activeInHierarchy) Host.Awake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m)
            {
                Host.behaviours.Add(m);
                if (!Host.building && activeInHierarchy) Host.Awake(this);
            }
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns void, unlike Unity's StartCoroutine, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Advance(new Host.Routine { owner = this, steps = routine });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invoke { owner = this, method = Host.Message(GetType(), methodName), next = Time.time + time, rate = repeatRate });
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Holds the same value as position, unlike Unity, where localPosition is relative to the
        /// parent. Here a child does not move with its parent.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        /// <summary>
        /// Adds the angles to the stored Euler angles. Unity composes the rotation in local space
        /// instead, which differs once more than one axis is turned.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(x, y, z));
        /// <summary>
        /// Moves along world axes. Unity's Translate(Vector3) moves relative to the object's own
        /// rotation by default.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    /// <summary>
    /// Has no gravity or drag, because the host only adds velocity times the step to the position.
    /// Unity's Rigidbody2D falls with a gravity scale of 1 by default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public RenderMode renderMode = RenderMode.ScreenSpaceCamera;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal string scene;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public const float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly 1/60 s scaled by timeScale. Unity's deltaTime follows the real
        /// frame time.
        /// </summary>
        public static float deltaTime => Host.frameTime * timeScale;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches => Host.touches;
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
        /// <summary>
        /// Always 0, unlike Unity, which reads the configured input axis.
        /// </summary>
        public static float GetAxis(string axisName) => 0;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for the run and cleared by Host.Reset. Unity saves preferences on
        /// the device.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
        public static void Quit() { Console.WriteLine("quit"); Host.quit = true; }
        /// <summary>
        /// Loads at once, in the middle of the frame. Unity switches scenes only after the current
        /// frame.
        /// </summary>
        public static void LoadLevel(string name) => Host.Load(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>
    /// The stand-in's own side for the host program (the example, and tests): scene builders, loading, frames,
    /// touches, keys and trigger reports. Not Unity API.
    /// </summary>
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public object wait; public float until; public int frame; }
        internal class Invoke { public MonoBehaviour owner; public MethodInfo method; public float next, rate; }

        public const float frameTime = 1 / 60f;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static Touch[] touches = new Touch[0];
        internal static readonly List<KeyCode> keys = new List<KeyCode>();
        internal static readonly List<Action> later = new List<Action>();
        internal static int sceneId, frame;
        internal static bool building;
        static float fixedTime;
        static double clock;
        static AsyncOperation loading;

        public static string scene { get; private set; }
        public static bool quit;
        public static IEnumerable<GameObject> Objects => objects;

        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>Forgets the stored preferences and the run's time, volume and quit state.</summary>
        public static void Reset()
        {
            PlayerPrefs.values.Clear();
            later.Clear();
            Time.timeScale = AudioListener.volume = 1;
            quit = false;
        }

        /// <summary>Drops the current scene's objects and builds the named scene, then wakes its active objects.</summary>
        public static void Load(string name)
        {
            if (!builders.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            Console.WriteLine("scene loaded: " + name);
            sceneId++;
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear();
            loading = null;
            scene = name;
            building = true;
            build();
            building = false;
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList())
                if (o.activeInHierarchy) Awake(o);
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            return loading = new AsyncOperation { scene = name };
        }

        /// <summary>Runs one frame, with these touches and keys held.</summary>
        public static void Frame(Touch[] frameTouches = null, params KeyCode[] heldKeys)
        {
            touches = frameTouches ?? new Touch[0];
            keys.Clear(); keys.AddRange(heldKeys);
            frame++;
            Time.time = (float)(clock += Time.deltaTime);
            foreach (var a in later.ToList()) { later.Remove(a); a(); }
            foreach (var b in Live())
                if (!b.started) { b.started = true; if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e); }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime && Time.timeScale > 0; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (var b in Live()) Send(b, "FixedUpdate");
                foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
                    if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body) o.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            foreach (var b in Live()) Send(b, "Update");
            foreach (var b in Live()) Send(b, "LateUpdate");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < frame && (r.wait is AsyncOperation op ? op.isDone : Time.time >= r.until)) Advance(r);
            foreach (var i in invokes.ToList())
                for (; i.owner.gameObject.scene == sceneId && Time.time >= i.next; i.next += i.rate) i.method.Invoke(i.owner, null);
            if (loading != null && loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            else if (loading != null) { var op = loading; Load(op.scene); op.progress = 1; op.isDone = true; }
            touches = new Touch[0];
            keys.Clear();
        }

        /// <summary>Runs the game for that many seconds, 60 frames a second.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0 && !quit; n--) Frame();
        }

        /// <summary>The physics reports obj's trigger meeting other's collider; nothing when either is off.</summary>
        public static void Trigger(bool enter, GameObject obj, GameObject other)
        {
            // Messages only obj's behaviours. Unity also sends the trigger message to the other
            // object's scripts.
            if (!obj.activeInHierarchy || obj.GetComponent<Collider>()?.enabled == false || other.GetComponent<Collider>() is not Collider col || !col.enabled) return;
            foreach (var b in obj.components.OfType<MonoBehaviour>().ToList()) Send(b, enter ? "OnTriggerEnter" : "OnTriggerExit", col);
        }

        static IEnumerable<MonoBehaviour> Live() =>
            behaviours.ToList().Where(b => b.gameObject.scene == sceneId && b.awoken && b.enabled && b.gameObject.activeInHierarchy);

        internal static void Awake(GameObject o)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            for (int i = 0; i < o.transform.childCount; i++)
                if (o.transform.GetChild(i).gameObject.activeSelf) Awake(o.transform.GetChild(i).gameObject);
        }

        internal static MethodInfo Message(Type type, string name) =>
            type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static object Send(MonoBehaviour b, string name, params object[] args)
        {
            if (b.gameObject.scene != sceneId) return null;
            try { return Message(b.GetType(), name)?.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); throw; }
        }

        internal static void Advance(Routine r)
        {
            if (r.owner.gameObject.scene != sceneId) return;
            routines.Remove(r);
            if (!r.steps.MoveNext()) return;
            r.wait = r.steps.Current;
            r.until = Time.time + (r.wait is WaitForSeconds w ? w.seconds : 0);
            r.frame = frame;
            routines.Add(r);
        }
    }
}
