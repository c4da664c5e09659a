// Stand-in for the Unity engine, the host that runs these scripts and can't be had here: only the
// members the scripts in src/ call, plus Engine, the player loop that runs a frame as Unity would.
// Nothing is drawn; Application.OpenURL, SceneManager and Debug print what they do to the console.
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

        // As in Unity, a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Live(o) is not null;
        static Object Live(Object o) => o is null || o.destroyed ? null : o;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies a GameObject with its children and components; fields that referred inside the
        /// original are pointed at the copies.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = ((GameObject)original).Copy(map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            Engine.Wake(copy);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(Remap(items.GetValue(i), map), i);
                return items;
            }
            if (value is IList list)
            {
                var items = (IList)Activator.CreateInstance(list.GetType());
                foreach (var item in list)
                    items.Add(Remap(item, map));
                return items;
            }
            return value;
        }

        /// <summary>
        /// Takes effect at once, so the object equals null right after this call, while Unity
        /// destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
                c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList())
                    Destroy(child.gameObject);
                g.components.ForEach(k => k.destroyed = true);
                g.transform.SetParent(null, false);
                Engine.objects.Remove(g);
            }
        }

        /// <summary>
        /// Marks the root of the given object's hierarchy as kept, while Unity keeps only root
        /// objects and warns when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            var t = ((o as Component)?.gameObject ?? (GameObject)o).transform;
            while (t.parent != null)
                t = t.parent;
            t.gameObject.kept = true;
        }

        /// <summary>Components or GameObjects of live active objects, in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Live().SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, asset;

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here, while Unity gives new GameObject(name) a
            // plain Transform.
            Add(new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // Prefabs are assets: they and their children are not in the scene.
        internal bool InScene => !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.InScene);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var c = Add(Activator.CreateInstance<T>());
            Engine.Wake(this);
            return c;
        }

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string method, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.Call(method, value);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            var from = (RectTransform)transform;
            var to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.offsetMin = from.offsetMin;
            to.offsetMax = from.offsetMax;
            foreach (var c in components.Skip(1))
                map[c] = copy.Add(c.Clone());
            foreach (var child in transform.children)
                child.gameObject.Copy(map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

        internal void Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!destroyed && m != null)
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // Every caller passes false: the local position is kept.
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
    }

    /// <summary>
    /// The player loop: Awake when a script first becomes live, Start once before its first
    /// Update, Update each frame, then due Invoke calls; a scene asked for is loaded at the end.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>A prefab: an asset that gets no messages until Instantiate copies it into the scene.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        internal static List<GameObject> Live() => objects.Where(g => g.InScene && g.activeInHierarchy).ToList();

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject root)
        {
            if (root.InScene && root.activeInHierarchy)
                foreach (var b in root.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            foreach (var child in root.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void Invoke(MonoBehaviour target, string method, float time) => invokes.Add((target, method, Time.time + time));

        /// <summary>Runs one frame that lasts the given seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts.Where(b => !b.started))
                if (Runs(b))
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (var b in scripts.Where(b => b.started))
                if (Runs(b))
                    b.Call("Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                due.target.Call(due.method);
            }
            SceneManagement.SceneManager.LoadPending();
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        /// <summary>
        /// Floats print in their general format, such as (5, 7), while Unity prints each component
        /// with fixed decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state last played; no animation is drawn here.</summary>
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Max is never returned here, because NextDouble stays below 1, while Unity's float Range
        /// can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)Math.Ceiling(f);
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// This is a fixed value here, while in Unity it comes from the player settings.
        /// </summary>
        public static string identifier = "com.example.menu";
        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
    }

    /// <summary>Player preferences, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarningFormat(string format, params object[] args) => Console.WriteLine("warning: " + string.Format(format, args));
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>What the host builds for each scene name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        // As in Unity, the scene is not loaded at once but at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            foreach (var g in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                Object.Destroy(g);
            Console.WriteLine("scene loaded: " + pending);
            // A name that was never registered throws KeyNotFoundException here, while Unity logs
            // an error that the scene cannot be loaded.
            var build = scenes[pending];
            pending = null;
            build();
        }
    }
}

// The character screen imports Unity IAP and calls nothing in it.
namespace UnityEngine.Purchasing { }
