// Stand-in for the Unity engine, which can't be had here: objects, components, frames, coroutines,
// input and scenes, with only the members that src/ and examples/Play call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public string name { get => this is Component c ? c.gameObject.name : objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Destruction happens at once here, with a printed line, and a component leaves its
        /// object's list right away, while Unity defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            Console.WriteLine("destroyed " + o.name + " " + o.GetType().Name);
            if (o is GameObject g)
            {
                Engine.Remove(g);
                (g.transform.parent?.children ?? Engine.roots).Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Components are member-wise clones and no Awake runs on them, so references to objects in
        /// the copied hierarchy still point at the originals; Unity remaps such references to the
        /// clones and calls Awake on an active clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => Copy(original, null);

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var o = new T();
            Engine.Call(o, "Awake");
            return o;
        }
    }

    public sealed class GameObject : Object
    {
        internal bool active = true;
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.roots.Add(transform);
        }

        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only a flag changes here, with no OnEnable or OnDisable as in Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// No Awake or OnEnable runs, unlike Unity's AddComponent, and a RequireComponent attribute
        /// adds nothing; a script's first call is Start on the next Engine.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// The Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
        /// null in this stub, while Unity returns the object's transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            foreach (var c in components) if (c is T t) return t;
            foreach (var child in transform.children)
            {
                var t = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default;
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Euler(Vector3.zero);

        /// <summary>Setting it keeps the local position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position instead.
            set
            {
                (parentTransform?.children ?? Engine.roots).Remove(this);
                parentTransform = value;
                (value?.children ?? Engine.roots).Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void SetAsLastSibling()
        {
            var siblings = parent?.children ?? Engine.roots;
            siblings.Remove(this);
            siblings.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    /// <summary>The host's side: the start registers scene builders here and runs frames.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; }

        internal static readonly List<Transform> roots = new();
        internal static readonly List<Routine> routines = new();
        static int frames;
        internal static string pending;
        public static readonly Dictionary<string, Action> scenes = new();
        public static string scene;
        public static bool quit;

        /// <summary>Runs one frame of 1/60 s: Start, Update, coroutines, then a pending scene load.</summary>
        public static void Frame()
        {
            Time.deltaTime = 1f / 60;
            Time.time = ++frames / 60f;
            var behaviours = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours)
                if (b && b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in behaviours)
                if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.owner) routines.Remove(r);
                else if (Time.time >= r.until) Step(r);
            Input.down.Clear();
            if (pending == null) return;
            foreach (var t in roots) Remove(t.gameObject);
            roots.Clear();
            routines.Clear();
            scene = pending;
            pending = null;
            Console.WriteLine("scene " + scene + " loaded");
            scenes[scene]();
        }

        internal static List<GameObject> Active()
        {
            var list = new List<GameObject>();
            void Add(GameObject g)
            {
                if (!g.active) return;
                list.Add(g);
                foreach (var child in g.transform.children) Add(child.gameObject);
            }
            foreach (var t in roots) Add(t.gameObject);
            return list;
        }

        internal static void Remove(GameObject g)
        {
            g.destroyed = g.transform.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var child in g.transform.children) Remove(child.gameObject);
        }

        internal static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) routines.Remove(r);
            else r.until = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>Set by the start: axes held, and buttons and keys down in this frame only.</summary>
        public static readonly Dictionary<string, float> axes = new();
        public static readonly HashSet<string> down = new();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static Resolution[] resolutions = { };
        public static int width, height;
        public static bool fullScreen;

        /// <summary>
        /// The new size applies at once, while Unity applies a resolution change when the frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Console.WriteLine($"resolution {width}x{height} fullscreen {fullscreen}");
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new();

        /// <summary>For the start: keeps a prefab under its path, out of the scene.</summary>
        public static void Add(string path, GameObject prefab)
        {
            Engine.roots.Remove(prefab.transform);
            assets[path] = prefab;
        }

        public static Object Load(string path) => assets.GetValueOrDefault(path);
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Writes nothing, where Unity saves the preferences to disk.
        /// </summary>
        public static void Save() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        /// <summary>
        /// Loads at the end of the current Frame just like LoadScene and returns nothing, unlike
        /// Unity's, which returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.pending = sceneName;
    }
}
