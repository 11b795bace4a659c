// Stand-in for the Unity engine, written from this project's calls: the frame loop, scenes,
// prefabs, coroutines, time, input, saved preferences and the platform. Not Unity's code. The host
// (example/) registers scene layouts in Engine.scenes, loads one and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static string message;
        private static int frameCount;
        // How many scenes were laid out, for the host to see a load.
        public static int loads;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static string sceneToLoad;

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy && !o.destroyed).ToList();
        public static IEnumerable<T> Find<T>() => objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<T>()).ToList();

        // Takes an object and its children out of the scene: frames never run it and Find never finds it.
        public static GameObject Prefab(GameObject original)
        {
            objects.RemoveAll(o => IsUnder(o.transform, original.transform));
            return original;
        }

        private static bool IsUnder(Transform t, Transform root) => t != null && (t == root || IsUnder(t.parent, root));

        // Destroys every object of the scene and lays out the named one; false when it has no layout.
        public static bool LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action layout))
            {
                message = "the scene " + name + " has no layout";
                return false;
            }
            foreach (GameObject o in objects.ToList())
            {
                Remove(o);
            }
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            Physics2D.touching.Clear();
            sceneName = name;
            loads++;
            layout();
            return true;
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            AwakeAll(Active());
            foreach (Component c in Components().Where(c => c.awoken && !c.hasStarted))
            {
                c.hasStarted = true;
                Send(c, "Start");
            }
            foreach (Component c in Components().Where(c => c.hasStarted))
            {
                Send(c, "Update");
            }
            foreach (Coroutine routine in coroutines.ToList())
            {
                if (!routine.owner || routine.done)
                {
                    coroutines.Remove(routine);
                }
                else if (frameCount >= routine.readyFrame && Time.time + 0.0001f >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            foreach (Animator animator in Components().OfType<Animator>())
            {
                animator.Step();
            }
            Physics2D.Step(Time.deltaTime);
            foreach (GameObject o in toDestroy.ToList())
            {
                Remove(o);
            }
            toDestroy.Clear();
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        private static List<Component> Components() => Active().SelectMany(o => o.components.ToList()).ToList();

        private static void AwakeAll(IEnumerable<GameObject> active)
        {
            foreach (Component c in active.SelectMany(o => o.components.ToList()).Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Send(c, "Awake");
            }
        }

        // Messages are found by name whatever their access, as Unity does.
        internal static void Send(Component c, string message, params object[] args)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(c, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.Log(c.GetType().Name + "." + message + ": " + e.InnerException);
                    }
                    return;
                }
            }
        }

        internal static void SendToObject(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, message, args);
            }
        }

        /// <summary>
        /// Only a GameObject is queued; Destroy on a component does nothing here, where Unity would
        /// remove that component at the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject o && !toDestroy.Contains(o))
            {
                toDestroy.Add(o);
            }
        }

        private static void Remove(GameObject o)
        {
            if (o.destroyed)
            {
                return;
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            foreach (Component c in o.components.Where(c => c.awoken))
            {
                Send(c, "OnDestroy");
            }
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            o.transform.parent = null;
            objects.Remove(o);
        }

        internal static void LoadLater(string name) => sceneToLoad = name;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.readyFrame = frameCount + 1;
            // Only WaitForSeconds delays; each other yielded value resumes on the next frame,
            // whereas Unity resumes WaitForEndOfFrame in the same frame and waits for a yielded
            // coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        // Copies the object and its children with their components, field by field; references
        // inside the copied hierarchy point at the copies. The copy gets Awake at once.
        internal static T Instantiate<T>(T original, Vector3 position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object value && copies.TryGetValue(value, out Object inCopy))
                        {
                            f.SetValue(c, inCopy);
                        }
                    }
                }
            }
            copy.transform.position = position;
            AwakeAll(copies.Values.OfType<GameObject>().Where(o => o.activeInHierarchy));
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.parent = parent;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Clone();
                k.gameObject = copy;
                k.awoken = k.hasStarted = false;
                k.Cloned();
                copy.components.Add(k);
                copies[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
    }

    // The host sets what goes down for one frame and the axes it holds.
    public static class Input
    {
        private static readonly HashSet<string> down = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        /// <summary>
        /// The axis returns exactly the value the host set, with no smoothing, unlike Unity's
        /// keyboard axes, which move toward it over time.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static void Press(string keyOrButton) => down.Add(keyOrButton);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        internal static void EndFrame() => down.Clear();
    }

    // Keeps its values in a text file, a key and its value a line, so that they outlast a run.
    public static class PlayerPrefs
    {
        private static string path;
        private static Dictionary<string, string> values;

        public static string FilePath
        {
            get => path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.txt");
            set { path = value; values = null; }
        }

        private static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
        public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        public static float GetFloat(string key, float defaultValue = 0f) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>
        /// Each change is written to the file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetString(string key, string value)
        {
            if (Values.TryGetValue(key, out string old) && old == value)
            {
                return;
            }
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static bool quitRequested;
        /// <summary>
        /// Only raises the flag that Sessao.Terminou reads; Unity would close the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;

        /// <summary>
        /// Only stores the values for the host to show; unlike Unity, nothing about a window
        /// changes.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        // -1 until a level is chosen.
        public static int level = -1;
        /// <summary>
        /// Only records the index and ignores the second argument; Unity applies that level's
        /// settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Editor-only drawing: nothing to draw here.
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);
    }
}
