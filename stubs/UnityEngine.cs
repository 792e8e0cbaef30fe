// Stand-in for the Unity engine, which cannot be had here: only the members that the game's
// scripts and the example call, with Unity's lifecycle (Awake, Start, Update, coroutines, triggers),
// frames, time, PlayerPrefs and scene loading. It draws nothing and simulates no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The loaded objects that are active in the hierarchy, and their components, of type T.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in SceneManager.loaded.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T t)
                {
                    found.Add(t);
                }
                foreach (Component c in go.components)
                {
                    if (c is T tc)
                    {
                        found.Add(tc);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.loaded.Add(this);
        }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                MonoBehaviour.AwakeAll();
            }
        }
        /// <summary>
        /// Awake is not called here. It waits for the next AwakeAll, at the end of a scene build or
        /// on SetActive(true), unlike Unity, which calls Awake inside AddComponent on an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }
        /// <summary>Calls the method of that name, public or not, on each script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A name that no script has is skipped silently, unlike Unity, which by default logs
            // an error when a message has no receiver.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    b.Call(methodName, value);
                }
            }
        }
        /// <summary>The first loaded object of that name that is active in the hierarchy, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in FindObjectsOfType<GameObject>())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform
        {
            get { return gameObject.transform; }
        }
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }
        private readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform p)
        {
            // A null parent throws here, unlike Unity, where null detaches the transform. The old
            // parent also keeps this transform among its children, unlike Unity.
            parent = p;
            p.children.Add(this);
        }
        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Collider : Component
    {
    }

    public class MonoBehaviour : Component
    {
        private bool awoken, started;
        private static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>Runs the routine to its first yield; it then resumes once a frame while its scene stays loaded.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                m.Invoke(this, args);
            }
        }
        internal static void AwakeAll()
        {
            foreach (MonoBehaviour b in FindObjectsOfType<MonoBehaviour>())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            }
        }
        internal static void Frame()
        {
            foreach (MonoBehaviour b in FindObjectsOfType<MonoBehaviour>())
            {
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in FindObjectsOfType<MonoBehaviour>())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    b.Call("Update");
                }
            }
            // Each routine resumes once every frame whatever it yielded, unlike Unity, which waits
            // on WaitForSeconds and similar. Routines also go on after their object is
            // deactivated, unlike Unity, which stops them.
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
        }
        internal static void DropCoroutines()
        {
            coroutines.Clear();
        }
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
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }

        /// <summary>Runs one frame of that many seconds: a pending scene load, Start, Update, coroutines, then loading.</summary>
        public static void RunFrame(float length)
        {
            SceneManager.LoadPending();
            deltaTime = length * timeScale;
            MonoBehaviour.Frame();
            SceneManager.AdvanceLoads();
            SceneManager.LoadPending();
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }
        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Prints the address instead of opening it, unlike Unity.
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public float progress;
        public bool isDone;
        internal int buildIndex;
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
        internal static List<GameObject> loaded = new List<GameObject>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static int active = -1, pending = -1;

        /// <summary>What loading the scene of that build index builds: the example registers each scene.</summary>
        public static void Register(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadScene(int buildIndex)
        {
            pending = buildIndex;
        }
        /// <summary>Progress rises over a few frames and holds at 0.9 until allowSceneActivation is set.</summary>
        public static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            AsyncOperation op = new AsyncOperation { buildIndex = buildIndex };
            loads.Add(op);
            return op;
        }
        internal static void AdvanceLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.allowSceneActivation && op.progress == .9f)
                {
                    op.progress = 1;
                    op.isDone = true;
                    LoadScene(op.buildIndex);
                }
                else
                {
                    op.progress = Math.Min(.9f, op.progress + .3f);
                }
            }
        }
        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            active = pending;
            pending = -1;
            loaded = new List<GameObject>();
            loads.Clear();
            MonoBehaviour.DropCoroutines();
            scenes[active]();
            MonoBehaviour.AwakeAll();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        private float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
