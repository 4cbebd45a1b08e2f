// A plain stand-in for the Unity engine, which cannot run here. It holds only what the game's
// scripts, the example and the tests call, and Engine.Frame, which does Unity's part of a frame:
// Awake, Start and Update found by name, then the running coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a GameObject with a copy of each of its components, as Unity does with a prefab.
        public static Object Instantiate(Object original)
        {
            // Only a GameObject is accepted here, and only its own components are copied, leaving
            // child objects with the original; Unity's Instantiate also takes a component and
            // copies the whole hierarchy.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { activeSelf = false };
            copy.components.Clear();
            foreach (Component c in source.components) copy.Add((Component)c.Clone());
            copy.SetActive(source.activeSelf);
            return copy;
        }

        object Clone() { return MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; internal set; } = true;

        public Transform transform { get { return GetComponent<Transform>(); } }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            Add(new Transform());
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.activeSelf && o.name == name);
        }

        public void SetActive(bool value)
        {
            bool wake = value && !activeSelf;
            activeSelf = value;
            if (wake) foreach (Component c in components.ToList()) Engine.Wake(c);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Add(c);
            return c;
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (activeSelf) Engine.Wake(c);
        }

        // Calls the named method, private too, on every component of this object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component has a method for is silently dropped here, whereas Unity
            // by default logs an error.
            foreach (Component c in components.ToList()) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public int childCount { get { return Engine.objects.Count(o => o.transform.parent == this); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Step(routine); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory for this run; Unity's PlayerPrefs are written to
        /// disk.
        /// </summary>
        static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return _ints.TryGetValue(key, out int v) ? v : 0; }

        public static void SetInt(string key, int value) { _ints[key] = value; }

        public static void DeleteAll() { _ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        // The old scene's objects and coroutines are gone; the caller builds the new scene's.
        public static void LoadLevel(string name)
        {
            Engine.objects.Clear();
            Engine.routines.Clear();
            loadedLevelName = name;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        // Play on awake: a source with a clip plays whenever its object becomes active.
        void OnEnable() { if (clip != null) isPlaying = true; }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<IEnumerator, double> routines = new Dictionary<IEnumerator, double>();
        static readonly HashSet<Component> _awake = new HashSet<Component>(), _started = new HashSet<Component>();
        static double _time;

        // One frame: Start for enabled components not yet started, Update, then the coroutines
        // whose wait is over.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            _time += deltaTime;
            foreach (Behaviour b in Running()) if (_started.Add(b)) Call(b, "Start");
            foreach (Behaviour b in Running()) Call(b, "Update");
            foreach (IEnumerator r in routines.Keys.ToList())
                if (routines.TryGetValue(r, out double at) && _time >= at) Step(r);
        }

        static List<Behaviour> Running()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
        }

        internal static void Wake(Component c)
        {
            if (_awake.Add(c)) Call(c, "Awake");
            // OnEnable is called here even when a Behaviour's enabled is false, unlike Unity,
            // which calls it only for enabled ones.
            Call(c, "OnEnable");
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext()) routines[routine] = _time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            else routines.Remove(routine);
        }

        internal static void Call(Component c, string methodName, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}
