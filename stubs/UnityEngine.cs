// Stand-in for the Unity engine: the members that src/ calls, and the lifecycle that runs them
// (Awake, Start, Update, OnDestroy, Invoke, coroutines, scene loads). No renderer, no physics
// world, no sound device and no art: a Sprite or an AudioClip is a blank placeholder.
// EngineHost holds the few entry points of the host program (the example or the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Builds scene N from code, as a scene file would; Awake is held while it runs.
        public static Action<int> SceneBuilder;
        // A scene loaded in the background takes this many frames.
        internal const int AsyncLoadFrames = 100;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static int activeScene;
        static int? pendingScene;
        static int pendingFrames;
        static int holdAwake;
        static float time;
        static List<(float due, Object owner, Action run)> timers = new List<(float, Object, Action)>();

        public static void Reset()
        {
            objects.Clear();
            timers.Clear();
            activeScene = 0;
            pendingScene = null;
            holdAwake = 0;
            time = 0f;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            PlayerPrefs.values.Clear();
            AudioListener.volume = 1f;
            Application.absoluteURL = "";
        }

        // Runs one frame of the given real length.
        public static void Frame(float seconds)
        {
            if (pendingScene.HasValue && pendingFrames-- <= 0)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                Load(index);
            }
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeSelf)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b) behaviours.Add(b);
            foreach (MonoBehaviour b in behaviours)
                if (b && b.awoken && !b.started && b.enabled && b.gameObject.activeSelf)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in behaviours)
                if (b && b.started && b.enabled && b.gameObject.activeSelf) Send(b, "Update");
            var due = timers.FindAll(t => t.due <= time);
            timers.RemoveAll(t => t.due <= time);
            foreach (var t in due)
                if (t.owner is null || t.owner) t.run();
        }

        internal static void After(float seconds, Object owner, Action run)
        {
            timers.Add((time + seconds, owner, run));
        }

        internal static void RequestLoad(int index, int frames)
        {
            pendingScene = index;
            pendingFrames = frames;
        }

        static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.kept) Object.DestroyImmediate(go);
            activeScene = index;
            holdAwake++;
            try { if (SceneBuilder != null) SceneBuilder(index); }
            finally { holdAwake--; }
            foreach (GameObject go in objects.ToArray()) Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            if (holdAwake > 0 || !go.activeSelf || !go) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && b)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Finds a message by name on the class or its bases, the class's own one hiding a base's.
        internal static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return messages[(type, name)] = found;
        }

        internal static void Send(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo m = Message(b.GetType(), name);
            if (m != null)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Object
    {
        internal bool destroyed;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float seconds = 0f)
        {
            if (seconds > 0f) EngineHost.After(seconds, null, () => DestroyImmediate(obj));
            else DestroyImmediate(obj);
        }

        public static void DestroyObject(Object obj, float seconds) { Destroy(obj, seconds); }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                EngineHost.objects.Remove(go);
                foreach (Component c in go.components.ToArray()) DestroyImmediate(c);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b && b.awoken) EngineHost.Send(b, "OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        // Copies the object and its components with their field values; the copy is active.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component k = (Component)c.MemberwiseClone();
                k.m_GameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
            }
            EngineHost.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool m_Active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public bool activeSelf { get { return m_Active; } }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return GetComponent<Transform>(); } }

        public void SetActive(bool value)
        {
            m_Active = value;
            if (value) EngineHost.Wake(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.m_GameObject = this;
            components.Add(c);
            EngineHost.Wake(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            return EngineHost.objects.Find(go => go.activeSelf && go.name == name);
        }

        public void SendMessage(string methodName, object value)
        {
            if (!activeSelf) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && b) EngineHost.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } }
        public T GetComponent<T>() where T : class { return m_GameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            EngineHost.After(time, this, () => EngineHost.Send(this, methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            EngineHost.After(wait == null ? 0f : wait.seconds, this, () => StartCoroutine(routine));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
        // No hierarchy here: every transform is its own root.
        public Transform root { get { return this; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = rotation.Inverse() * (p - position);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Degrees, applied as the engine does: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        // The angles that Euler takes back, each in degrees from 0 to 360.
        public Vector3 eulerAngles
        {
            get
            {
                return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
                    Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Degrees(double radians) { return (float)((radians * 180.0 / Math.PI + 360.0) % 360.0); }

        internal Quaternion Inverse() { return new Quaternion(-x, -y, -z, w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color magenta { get { return new Color(1, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    // Held in memory for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void Save() { }
    }

    public static class Application
    {
        // The page's address; empty outside a browser.
        public static string absoluteURL = "";
        // No browser here: the address is written to standard output.
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                    if (go.activeSelf && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        // An orthographic projection onto the camera's pixel rectangle.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float halfHeight = orthographicSize, halfWidth = orthographicSize * pixelWidth / pixelHeight;
            return new Vector3((p.x / halfWidth + 1) / 2 * pixelWidth, (p.y / halfHeight + 1) / 2 * pixelHeight, p.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, suspensionDistance = 0.1f, rpm, steerAngle;
        // No physics world: the wheel touches no ground.
        public bool GetGroundHit(out WheelHit hit) { hit = default(WheelHit); return false; }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float force, forwardSlip, sidewaysSlip;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform;
    }

    public static class Physics
    {
        // No physics world: nothing is hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(sceneBuildIndex, 0); }
        public static void LoadSceneAsync(int sceneBuildIndex) { EngineHost.RequestLoad(sceneBuildIndex, EngineHost.AsyncLoadFrames); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = EngineHost.activeScene }; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); } }
    }
}

namespace UnityEngine.EventSystems
{
    using System.Collections.Generic;
    using UnityEngine.Events;

    public enum EventTriggerType { PointerClick = 4 }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}
