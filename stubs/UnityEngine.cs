// Stand-in for the Unity engine (UnityEngine): the objects, components, frame loop, input, saved
// prefs, resources and JSON that the game's scripts call. It runs the scene that example/ builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be copied here: any other original leaves source null and throws,
        /// while Unity also clones a component along with its object.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject;
            return source.Copy(source.name + "(Clone)", parent) as T;
        }

        /// <summary>
        /// Destroy here acts at once and ignores anything but a GameObject; Unity also destroys
        /// components, waits until the frame ends and then makes the object compare equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (MonoBehaviour script in gameObject.Tree(false).SelectMany(g => g.Components.OfType<MonoBehaviour>()).Where(s => s.Awoken))
                    Engine.Send(script, "OnDestroy");
                gameObject.transform.SetParent(null);
                Engine.Roots.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Roots.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : Engine.Roots.Contains(this));

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Awake waits for the next Frame here; Unity sends it at once when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are included here, and in GetComponentInChildren; Unity skips them
        /// unless includeInactive is passed.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Tree(false).SelectMany(g => g.Components.OfType<T>()).ToArray();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives none here; Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            if (activeOnly && !activeSelf)
                return Enumerable.Empty<GameObject>();
            return new[] { this }.Concat(transform.Children.ToArray().SelectMany(c => c.gameObject.Tree(activeOnly)));
        }

        internal GameObject Copy(string copyName, Transform parent)
        {
            GameObject copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in Components.Where(c => c != transform))
            {
                // MemberwiseClone keeps references to the original's objects; Unity points
                // references within the copied hierarchy at the copy's own parts.
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.Components.Add(clone);
            }
            foreach (Transform child in transform.Children)
                child.gameObject.Copy(child.gameObject.name, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions are stored per object, so moving a parent leaves its children in place, unlike
        /// Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal readonly List<Transform> Children = new List<Transform>();

        public int childCount => Children.Count;

        public Transform GetChild(int index) => Children[index];

        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.Children.Remove(this);
            else
                Engine.Roots.Remove(gameObject);
            parent = newParent;
            if (parent != null)
                parent.Children.Add(this);
            else
                Engine.Roots.Add(gameObject);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine)
        {
            // Each yield waits exactly one frame, whatever it yields; Unity honours yield
            // instructions such as waiting for seconds.
            if (routine.MoveNext())
                Engine.Coroutines.Add((this, routine));
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random Generator = new System.Random();

        public static float Range(float min, float max) => min + (float)Generator.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds per frame; Unity measures each frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape,
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed;
        static Dictionary<string, float> axes;
        static HashSet<KeyCode> Pressed => pressed ??= new HashSet<KeyCode>();
        static Dictionary<string, float> Axes => axes ??= new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => Pressed.Contains(key);

        /// <summary>
        /// The value comes back unsmoothed, and an unknown axis gives 0 where Unity throws.
        /// </summary>
        public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);

        /// <summary>The host presses a key for the coming frame.</summary>
        public static void PressKey(KeyCode key) => Pressed.Add(key);

        /// <summary>The host holds an axis at a value until it sets another.</summary>
        public static void SetAxis(string axisName, float value) => Axes[axisName] = value;

        internal static void EndFrame() => Pressed.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Opening " + url);
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, string> Data;

        /// <summary>
        /// Ints and strings share one string store, so GetInt throws on text and GetString reads an
        /// int's digits; Unity keeps types apart and returns the default.
        /// </summary>
        static Dictionary<string, string> Loaded => Data ??= File.Exists(FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Loaded.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Loaded[key]) : defaultValue;

        public static void SetInt(string key, int value) => Loaded[key] = value.ToString();

        public static string GetString(string key, string defaultValue = "") => Loaded.GetValueOrDefault(key, defaultValue);

        public static void SetString(string key, string value) => Loaded[key] = value;

        public static void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize(Loaded));

        public static void DeleteAll() => Loaded.Clear();
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => Bools[name] = value;

        public bool GetBool(string name) => Bools.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() => isPlaying = enabled;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;

        public Material[] materials => new[] { material };
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class Tooltip : Attribute
    {
        public Tooltip(string tooltip)
        {
        }
    }

    public class CreateAssetMenu : Attribute
    {
        public string fileName, menuName;
    }

    /// <summary>
    /// The frame loop: Awake and Start for new scripts, Update, coroutines and physics, as Unity runs
    /// them; the host calls Frame, Quit and, between tests, Reset.
    /// </summary>
    public static class Engine
    {
        static List<GameObject> roots;
        static List<(MonoBehaviour Owner, IEnumerator Routine)> coroutines;
        static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        internal static List<GameObject> Roots => roots ??= new List<GameObject>();
        internal static List<(MonoBehaviour Owner, IEnumerator Routine)> Coroutines => coroutines ??= new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>Every active object of the scene, in hierarchy order.</summary>
        public static IEnumerable<GameObject> Active() => Roots.ToArray().SelectMany(r => r.Tree(true));

        static MonoBehaviour[] Scripts() => Active().SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToArray();

        internal static object Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!Messages.TryGetValue((type, message), out MethodInfo method))
                Messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        public static void Frame()
        {
            MonoBehaviour[] fresh;
            while ((fresh = Scripts().Where(s => !s.Awoken).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour script in fresh)
                {
                    script.Awoken = true;
                    Send(script, "Awake");
                }
                // Start is sent even to disabled scripts; Unity sends it only once a script is
                // enabled.
                foreach (MonoBehaviour script in fresh)
                    if (Send(script, "Start") is IEnumerator routine)
                        script.StartCoroutine(routine);
            }
            foreach (MonoBehaviour script in Scripts())
                if (script.enabled)
                    Send(script, "Update");
            foreach (var coroutine in Coroutines.ToArray())
                if (!coroutine.Owner.gameObject.activeInHierarchy || !coroutine.Routine.MoveNext())
                    Coroutines.Remove(coroutine);
            // Physics steps after Update and coroutines, once a frame; Unity runs its fixed
            // physics step before Update.
            Physics.Step();
            Input.EndFrame();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour script in Scripts())
                Send(script, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Starts over as a new run of the program would: every static field of the game and of this
        /// stand-in (whose state is made on first use) is cleared, so the scene is empty and
        /// PlayerPrefs are read anew.
        /// </summary>
        public static void Reset()
        {
            foreach (Type type in typeof(Engine).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
