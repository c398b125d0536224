// Stand-in for the Unity engine's scripting types (UnityEngine, UnityEngine.Events and
// UnityEngine.SceneManagement): only the members that this game's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Takes effect at the end of the frame, with the object's children.</summary>
        public static void Destroy(GameObject obj)
        {
            Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Component target)
        {
            target.gameObject.Root.kept = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here; Unity throws when a tag not defined in the project
        /// is assigned.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>A RectTransform among the types becomes the object's transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            this.transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        internal bool IsUnder(GameObject other)
        {
            return this == other || (transform.parent != null && transform.parent.gameObject.IsUnder(other));
        }

        /// <summary>
        /// This only sets the flag, so scripts on a newly shown object get Awake and Start at the
        /// next frame. Unity runs Awake and OnEnable during SetActive(true) and OnDisable during
        /// SetActive(false).
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The object itself first, then its children in order.</summary>
        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too, unlike Unity's default, which returns only
            // components on active objects.
            return new[] { GetComponent<T>() }
                .Concat(Engine.objects.Where(o => o.transform.parent == transform).Select(o => o.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>Awake, Start, Update, LateUpdate and invoked methods are found by name, as Unity does.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        private readonly List<(string method, double due)> invokes = new List<(string, double)>();
        private readonly List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, Engine.time + time));
        }

        /// <summary>Runs to the first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // null resumes next frame.
                routines.Add((routine, Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 1e-6)));
            }
        }

        internal void RunDue()
        {
            foreach (var call in invokes.Where(i => i.due <= Engine.time + 1e-9).ToList())
            {
                invokes.Remove(call);
                Call(call.method);
            }
            foreach (var wait in routines.Where(r => r.due <= Engine.time + 1e-9).ToList())
            {
                routines.Remove(wait);
                StartCoroutine(wait.routine);
            }
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    /// <summary>Orthographic, as the game's 2D scenes use it.</summary>
    public class Camera : Component
    {
        public float nearClipPlane = 0.3f;
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(centre.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                centre.y + (position.y / Screen.height * 2 - 1) * orthographicSize, centre.z + position.z);
        }
    }

    /// <summary>While emitting, keeps the object's position each frame it has moved; points older than
    /// time seconds go.</summary>
    public class TrailRenderer : Component
    {
        public float time = 5;
        public bool emitting = true;
        private readonly List<(Vector3 point, double added)> points = new List<(Vector3, double)>();
        private Vector3? last;

        public int positionCount => points.Count;

        internal void Record()
        {
            Vector3 position = transform.position;
            if (emitting && last.HasValue && !last.Value.Equals(position))
            {
                points.Add((position, Engine.time));
            }
            last = position;
            points.RemoveAll(p => Engine.time - p.added >= time);
        }
    }

    public class Sprite
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A plain key=value file, written by Save and read at first use. PLAYERPREFS_DIR names
    /// its folder; the default is the working folder.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? ".", "playerprefs.txt");

        private static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Values reach the file only through Save. Unity also writes preferences on quit, but
        /// Application.Quit here only sets Engine.quit.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    /// <summary>A release player: isDebugBuild is false. Logs go to standard error.</summary>
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>A phone held upright.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        /// <summary>max is exclusive.</summary>
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        /// <summary>max is inclusive.</summary>
        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned, while Unity's float Range
            // can return it.
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Exp(float f) => (float)Math.Exp(f);
        public static float Log(float f) => (float)Math.Log(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Asin(float f) => (float)Math.Asin(f);
        public static float Acos(float f) => (float)Math.Acos(f);
        public static float Atan(float f) => (float)Math.Atan(f);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void Set(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;

        public void AddListener(Action call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }

    public class UnityEvent<T>
    {
        private Action<T> calls;

        public void AddListener(Action<T> call)
        {
            calls += call;
        }

        public void Invoke(T value)
        {
            calls?.Invoke(value);
        }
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
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.loading = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.buildIndex };
        }
    }
}
