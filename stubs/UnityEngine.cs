/*
 * Stand-in for the Unity engine, which hosts the scripts in src/ and is not rebuilt here: only the members of
 * UnityEngine that src/ calls, plus the steps that a scene file and the engine's frame loop take (marked HOST).
 * Values are stored and given back; nothing is rendered, played, simulated or navigated.
 */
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
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((Time.now + t, obj));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged"; // HOST
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) // HOST
        {
            this.name = name;
            // Every object here gets a RectTransform, where Unity gives a new GameObject a plain
            // Transform.
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity, which calls Awake on a component added to
        /// an active object; Start waits for the next Engine.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() // HOST
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string t) => Engine.objects.FirstOrDefault(g => g.tag == t && g.activeInHierarchy);

        // HOST: how the host delivers trigger contacts and animation events.
        public void SendMessage(string method, object arg = null)
        {
            // A method no component has is ignored silently, whereas Unity's SendMessage by
            // default logs an error when there is no receiver.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(method, arg);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Collider : Component { }

    public class Transform : Component
    {
        private Vector3 localPosition;
        private Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : parent.rotation.Inverse() * value;
        }

        public void SetParent(Transform newParent) // HOST: keeps the world position
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.now + time, this, methodName));

        public void StartCoroutine(string methodName) =>
            Engine.Step(new Engine.Routine { owner = this, name = methodName, body = (IEnumerator)Call(methodName, null) });

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        internal object Call(string method, object arg)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = m?.GetParameters().Length == 1 ? new[] { arg } : null;
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    // HOST: the engine's frame loop (not a Unity API).
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public double at; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(double at, MonoBehaviour owner, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static readonly List<(double at, Object obj)> destroys = new List<(double, Object)>();
        private static int frameCount;

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--)
                Frame();
        }

        public static void Frame(float dt = 1 / 60f)
        {
            Time.deltaTime = dt;
            Time.now += dt;
            frameCount++;
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    b.Call("Start", null);
                }
            foreach (var b in behaviours)
                if (Runs(b))
                    b.Call("Update", null);
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < frameCount && Time.now >= r.at)
                {
                    if (Runs(r.owner))
                        Step(r);
                    else
                        routines.Remove(r);
                }
            foreach (var i in invokes.Where(i => Time.now >= i.at).ToList())
            {
                invokes.Remove(i);
                if (Runs(i.owner))
                    i.owner.Call(i.method, null);
            }
            foreach (var b in behaviours)
                if (Runs(b))
                    b.Call("LateUpdate", null);
            foreach (var d in destroys.Where(d => Time.now >= d.at).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g)
                {
                    g.transform.parent?.children.Remove(g.transform);
                    Kill(g);
                }
                else if (d.obj is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            Input.down.Clear();
        }

        private static bool Runs(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext())
                return;
            r.at = Time.now + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            r.frame = frameCount;
            routines.Add(r);
        }

        internal static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(child => Kill(child.gameObject));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { A, D, W, S, Space, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0 }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(); // HOST

        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only button 0 is known here; any other button always gives false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down.Contains(KeyCode.Mouse0);

        /// <summary>
        /// Any axis name other than Horizontal reads as the vertical axis, while Unity throws for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Pressed(KeyCode.D, KeyCode.RightArrow) - Pressed(KeyCode.A, KeyCode.LeftArrow)
            : Pressed(KeyCode.W, KeyCode.UpArrow) - Pressed(KeyCode.S, KeyCode.DownArrow);

        private static float Pressed(KeyCode key, KeyCode other) => GetKey(key) || GetKey(other) ? 1 : 0;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// A trigger shares the bool table and stays set until ResetTrigger, since no state machine
        /// consumes it as in Unity.
        /// </summary>
        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play sets isPlaying with or without a clip, and it stays true until Pause because
        /// nothing plays out.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Defaults to 0 here, unlike Unity's positive default, so AddRelativeTorque clamps every
        /// result to zero until it is set.
        /// </summary>
        public float maxAngularVelocity;
        public Vector3 angularVelocity;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = angularVelocity + transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Vector2 mainTextureOffset;
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0;
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
                ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Raises quitting but never ends the process, unlike a Unity player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public abstract class PropertyAttribute : Attribute { }

    public class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The bounds are dropped, unlike Unity, which keeps them in min and max.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
