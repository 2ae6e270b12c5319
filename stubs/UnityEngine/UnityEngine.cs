// Stand-in for the Unity engine, not the engine itself: only the members that src/ and the player
// call, with the engine behaviour that the scripts rely on. There is no renderer (the player prints
// the screen as text) and no audio device (a played clip is printed).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity defers destruction to the end of the frame and also removes a component passed to
        /// it. This stub acts at once and only on a GameObject, ignoring any other object, and
        /// never calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
            {
                go.transform.SetParent(null);
                Engine.roots.Remove(go);
                go.Kill();
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.roots.ToArray().SelectMany(Engine.Active).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        }

        /// <summary>
        /// Clones the object with its children and components; a field that points into the original
        /// points at the same part of the clone. The clone is woken before it is returned.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Clone(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    // Every field without NonSerialized is copied here, private ones included, and
                    // a list or array is shared with the original. Unity's Instantiate copies only
                    // serialized fields and gives the clone its own copies of lists and arrays.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            continue;
                        }
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object part) ? part : value);
                    }
                }
            }
            Engine.Wake(clone);
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? original.name + "(Clone)" : original.name, original.transform.GetType());
            go.transform.SetParent(parent);
            go.activeSelf = original.activeSelf;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component component in original.components.Skip(1))
            {
                map[component] = go.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, go.transform, map);
            }
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A new object at the root of the loaded scene; with RectTransform among the types it is a UI
        /// object, whose transform is that RectTransform.
        /// </summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Activating wakes the components that have not woken yet, unless a scene is still being built.
        /// </summary>
        public void SetActive(bool value)
        {
            // Only Awake is ever called here. Unity also calls OnEnable and OnDisable when an
            // object is activated or deactivated, and this stub never does.
            activeSelf = value;
            if (value && !Engine.building)
            {
                Engine.Wake(this);
            }
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.Kill());
        }
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        [NonSerialized] internal bool awoken, started;

        internal void Call(string message)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
            {
                messages[(GetType(), message)] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // An exception from Awake, Start or Update propagates out and stops the rest of the
            // frame or the waking. Unity logs such an exception and goes on with the other
            // scripts.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] internal Transform parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else
            {
                Engine.roots.Add(gameObject);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public struct Rect
    {
        public float height;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object o) => o is Vector2 v && this == v;
        public override int GetHashCode() => (x, y).GetHashCode();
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

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Vector3Int
    {
        public int x, y, z;
        public int this[int index] => index == 0 ? x : index == 1 ? y : z;
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// The frame's length times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Unity raises quitting and then closes the player; this stub only raises the event, and
        /// Program stops reading commands when it fires.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>
    /// Kept as key=value lines in a file in the user's config folder; Save writes it.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-game", "PlayerPrefs.txt");
        static Dictionary<string, string> prefs;

        /// <summary>
        /// The file the preferences are kept in; setting it reads them again from there.
        /// </summary>
        public static string path
        {
            get => file;
            set { file = value; prefs = null; }
        }

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        public static float GetFloat(string key) => Prefs.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Filled by the host: what builds the asset at each path, as its file would hold it.
        /// </summary>
        public static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Builds the asset once; a prefab is kept out of the scene, unwoken.
        /// </summary>
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                // A path that is not registered throws KeyNotFoundException here, whereas Unity's
                // Resources.Load returns null.
                loaded[path] = asset = assets[path]();
                Engine.roots.Remove(asset as GameObject);
            }
            return asset;
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, int> integers;

        public void SetInteger(string name, int value) => (integers ??= new Dictionary<string, int>())[name] = value;
        public int GetInteger(string name) => integers != null && integers.TryGetValue(name, out int value) ? value : 0;
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        /// <summary>
        /// The clip is heard at the end of the frame, at the volume the source has then.
        /// </summary>
        public void Play() => Engine.played.Add((clip, this));
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    /// <summary>
    /// The host's side of the engine: the objects of the loaded scenes, waking, and the frame loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(AudioClip clip, AudioSource source)> played = new List<(AudioClip, AudioSource)>();
        internal static bool building;

        internal static IEnumerable<GameObject> Active(GameObject go)
        {
            return go.activeSelf ? go.transform.children.SelectMany(c => Active(c.gameObject)).Prepend(go) : Enumerable.Empty<GameObject>();
        }

        static MonoBehaviour[] Scripts(IEnumerable<GameObject> gameObjects) => gameObjects.SelectMany(Active).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();

        /// <summary>
        /// Calls Awake once on each component of the active objects from go down.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in Scripts(new[] { go }).Where(s => !s.awoken))
            {
                if (!script.destroyed)
                {
                    script.awoken = true;
                    script.Call("Awake");
                }
            }
        }

        /// <summary>
        /// Runs one frame of the given length: Start where it is due, then Update, on each enabled
        /// script of an active object; then prints the clips played in it.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            MonoBehaviour[] scripts = Scripts(roots.ToArray());
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                if (Running(script))
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Running(script))
                {
                    script.Call("Update");
                }
            }
            foreach (var (clip, source) in played)
            {
                Console.WriteLine("sound " + clip.name + " " + source.volume.ToString(CultureInfo.InvariantCulture));
            }
            played.Clear();
        }

        static bool Running(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
    }
}
