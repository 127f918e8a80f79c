// Stand-in for the Unity engine, which is a host program and not rebuilt here: only the members
// that src/ calls, plus the few that the example host and the tests use to load scenes, run frames
// and read the screen. No rendering, physics, input or scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                SceneManager.Send(component, "OnDestroy");
            }
        }

        /// <summary>The components of that type on the scene's active objects, in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = SceneManager.Objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            found.CopyTo(result, 0);
            return result;
        }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            SceneManager.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) SceneManager.Wake(this);
            if (was && !value) SceneManager.Sleep(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            SceneManager.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Calls the named method on every component of this object that has one.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray()) SceneManager.Send(component, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, live, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => SceneManager.StartCoroutine(routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)SceneManager.Send(this, methodName));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        /// <summary>The turn that faces forward with the world's up kept up: a yaw about y, then a pitch about x.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            double yaw = Math.Atan2(forward.x, forward.z) / 2;
            double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
            return new Quaternion
            {
                x = (float)(Math.Cos(yaw) * Math.Sin(pitch)),
                y = (float)(Math.Sin(yaw) * Math.Cos(pitch)),
                z = (float)(-Math.Sin(yaw) * Math.Sin(pitch)),
                w = (float)(Math.Cos(yaw) * Math.Cos(pitch)),
            };
        }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Here real time and game time are the same host time.</summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds) { }
    }

    /// <summary>Kept in memory; a missing key reads 0 or "".</summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> Saved = new SortedDictionary<string, object>();
        public static int GetInt(string key) => Saved.GetValueOrDefault(key) is int value ? value : 0;
        public static void SetInt(string key, int value) => Saved[key] = value;
        public static string GetString(string key) => Saved.GetValueOrDefault(key) as string ?? "";
        public static void SetString(string key, string value) => Saved[key] = value;
        public static void DeleteAll() => Saved.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string identifier => "com.example.carparking";

        /// <summary>A browser is a host program: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public float fillAmount = 1; }
    public class Button : MonoBehaviour { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes and the frame loop. There are no scene files: Builders holds one builder per scene
    /// name, which creates the scene's objects. Run runs frames of Step seconds each.
    /// </summary>
    public static class SceneManager
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string Current { get; private set; }
        static readonly List<Routine> routines = new List<Routine>();
        static string pending;
        static bool building;
        static int frame;
        static double time;

        /// <summary>The scene is loaded at the start of the next frame.</summary>
        public static void LoadSceneAsync(string sceneName) => pending = sceneName;

        /// <summary>Runs one frame, or as many frames as fill that many seconds.</summary>
        public static void Run(float seconds = 0)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds / Step)); n > 0; n--)
            {
                if (pending != null) Load();
                frame++;
                time += Step;
                Time.time = (float)time;
                Time.deltaTime = Step;
                foreach (Component c in Live().Where(c => !c.started))
                {
                    c.started = true;
                    if (Send(c, "Start") is IEnumerator routine) StartCoroutine(routine);
                }
                foreach (Component c in Live().Where(c => c.started)) Send(c, "Update");
                foreach (Routine r in routines.ToArray()) if (frame > r.frame && time >= r.wake) r.Next();
            }
        }

        static List<Component> Live() => Objects.SelectMany(go => go.components).Where(c => c.live).ToList();

        /// <summary>Builds all the scene's objects first, then sends Awake and OnEnable in creation order.</summary>
        static void Load()
        {
            Current = pending;
            pending = null;
            Objects.Clear();
            routines.Clear();
            building = true;
            Builders[Current]();
            building = false;
            foreach (GameObject go in Objects.ToArray()) Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray().Where(c => !c.live))
            {
                c.live = true;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                Send(c, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            go.components.ForEach(c => c.live = false);
            go.transform.children.ForEach(child => Sleep(child.gameObject));
        }

        /// <summary>Calls the named method if the component has one; what it throws is printed, as the engine's console does.</summary>
        public static object Send(Component component, string method, params object[] args)
        {
            try
            {
                return component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(IEnumerator body)
        {
            var routine = new Routine { body = body };
            routines.Add(routine);
            routine.Next();
        }

        /// <summary>Resumes on a later frame: after a WaitForSeconds once that much time has passed, else on the next.</summary>
        class Routine
        {
            public IEnumerator body;
            public int frame;
            public double wake;

            public void Next()
            {
                bool more = false;
                try { more = body.MoveNext(); }
                catch (Exception e) { Console.WriteLine(e); }
                if (!more)
                {
                    routines.Remove(this);
                    return;
                }
                frame = SceneManager.frame;
                wake = time + (body.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
        }
    }
}
