// Stand-in for the Unity engine (not the engine): objects, components, SendMessage and the frame
// loop that the game's scripts rest on. A host program (example/) or a test builds each level's
// objects through Host.LevelBuilder and runs frames with Host.Frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) => o != null;
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name, bool active = true)
        {
            this.name = name;
            activeSelf = active;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        // Awake and OnEnable run when a script is added to an active object.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf && c is MonoBehaviour b) b.Enable();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b) { if (value) b.Enable(); else b.Call("OnDisable"); }
        }

        public static GameObject Find(string name) => all.Find(o => o.activeSelf && o.name == name);

        public void SendMessage(string method, object value = null)
        {
            bool received = false;
            foreach (var c in components.ToArray()) if (c is MonoBehaviour b && b.Call(method, value)) received = true;
            if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
    }

    public class MonoBehaviour : Component
    {
        bool awake, started;

        internal void Enable()
        {
            if (!awake) { awake = true; Call("Awake"); }
            Call("OnEnable");
        }

        internal void Tick()
        {
            if (!started) { started = true; Call("Start"); }
            Call("Update");
        }

        // Calls the named method of the script, with the value when it takes a parameter; an
        // exception is logged, as the engine logs it, and the frame goes on.
        internal bool Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            return true;
        }
    }

    // The host's part: loading a level and running frames.
    public static class Host
    {
        public static Action<string> LevelBuilder;
        public static bool Quit { get; internal set; }
        internal static string pending;

        // Unloads the objects of the level that is loaded, then has the builder make the next.
        public static void Load(string level)
        {
            foreach (var o in GameObject.all.ToArray()) o.SetActive(false);
            GameObject.all.Clear();
            Application.loadedLevelName = level;
            Time.timeSinceLevelLoad = 0;
            LevelBuilder(level);
        }

        public static void Frame()
        {
            Time.deltaTime = 1 / 60f;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (var o in GameObject.all.ToArray())
                foreach (var c in o.components.ToArray())
                    if (o.activeSelf && c is MonoBehaviour b) b.Tick();
            Input.EndFrame();
            if (pending != null) { string level = pending; pending = null; Load(level); }
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) => Host.pending = name;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() { Debug.Log("Quit"); Host.Quit = true; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { Escape }

    // Input state for the frame: the host holds or releases the pointer and presses keys.
    public static class Input
    {
        public static Vector3 mousePosition { get; private set; }
        static bool held, up;
        static KeyCode? down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => down == key;
        public static void Hold(float x, float y) { mousePosition = new Vector3(x, y, 0); held = true; }
        public static void Release() { up = held; held = false; }
        public static void Press(KeyCode key) => down = key;
        internal static void EndFrame() { up = false; down = null; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
        // Kept in memory only: there is no disk to write to.
        public static void Save() { }
    }
}
