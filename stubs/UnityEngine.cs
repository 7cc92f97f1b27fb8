// Stands in for the Unity engine, which these machines lack: only the members that src/ calls, and Unity's own loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        /// <summary>
        /// Copies only the object's own components; Unity also clones its child objects, which this
        /// stub leaves out.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void DontDestroyOnLoad(Object target) => kept.Add((GameObject)target);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        internal static IEnumerable<Component> live => all.Where(o => o.activeInHierarchy).SelectMany(o => o.components);

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.Wake();
            return component;
        }

        /// <summary>
        /// Only this object's own components get Awake here, and OnEnable or OnDisable is never
        /// called; Unity also wakes scripts on children that become active in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            components.ToList().ForEach(component => component.Wake());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        public Transform transform => gameObject.transform;

        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        // Awake comes once, when the script is first on an active object.
        internal void Wake()
        {
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Call("Awake");
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        Vector3 place;
        public Transform parent;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return place; }
            set
            {
                // Children move by the same offset only; in Unity they also follow the parent's
                // rotation and scale.
                var moved = value - place;
                place = value;
                GameObject.all.Where(o => o.transform.parent == this).ToList().ForEach(o => o.transform.position += moved);
            }
        }

        internal Transform root => parent == null ? this : parent.root;

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => System.FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        // Turns v by q: v + w t + q × t, with t = 2 q × v.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var tx = 2 * (q.y * v.z - q.z * v.y);
            var ty = 2 * (q.z * v.x - q.x * v.z);
            var tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public class Camera : Behaviour
    {
        public float aspect;
        /// <summary>
        /// Takes the first camera on an active object, whatever its tag; Unity takes the one tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => GameObject.live.OfType<Camera>().FirstOrDefault();
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    public static class Application
    {
        // The scenes by name, as the build settings list them; the host fills it.
        public static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();
        public static string loadedLevelName;
        static string nextLevel;

        public static void LoadLevel(string name) => nextLevel = name;

        // Starts the game afresh at the named scene.
        public static void Launch(string name)
        {
            Object.kept.Clear();
            Time.time = 0;
            nextLevel = name;
            Load();
        }

        public static void RunFrame()
        {
            foreach (var script in Scripts().Where(script => !script.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in Scripts().Where(script => script.started))
            {
                script.Call("Update");
            }
            // Each frame adds a fixed, scaled 0.02 s rather than the measured frame time Unity
            // uses.
            Time.time += 0.02f * Time.timeScale;
            if (nextLevel != null)
            {
                Load();
            }
        }

        static List<MonoBehaviour> Scripts() => GameObject.live.OfType<MonoBehaviour>().Where(script => script.enabled).ToList();

        static void Load()
        {
            GameObject.all.RemoveAll(o => !Object.kept.Contains(o.transform.root.gameObject));
            loadedLevelName = nextLevel;
            nextLevel = null;
            levels[loadedLevelName]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }
}
