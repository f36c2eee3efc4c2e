// Stand-in for Unity's player loop and runtime services (not Unity itself). Engine is the host's
// side: it registers scene builders, loads scenes, delivers input and runs frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;
        internal static double time;
        internal static string sceneName = "";
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static bool inFrame;

        public static bool QuitCalled { get; set; }

        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.ToArray(); }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Takes a GameObject out of the scene, as a prefab that is only instantiated.
        public static GameObject Prefab(GameObject go)
        {
            go.Leave();
            return go;
        }

        public static void PressMouseButton(int button)
        {
            Input.nextMouse.Add(button);
        }

        public static void PressKey(KeyCode key)
        {
            Input.nextKeys.Add(key);
        }

        internal static void LoadScene(string name)
        {
            // Outside a frame, the scene is replaced at once, and inside one it waits for the
            // frame's end, whereas Unity finishes loading on a later frame. An unregistered name
            // still clears the objects, where Unity reports an error.
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                go.Leave();
            }
            sceneName = name;
            Action build;
            if (scenes.TryGetValue(name, out build))
            {
                build();
            }
        }

        public static void RunFrame(float deltaTime)
        {
            inFrame = true;
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                running.AddRange(go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
            }
            // Here Awake waits for the next RunFrame, while Unity calls it as soon as an active
            // object is created or loaded. Objects created during a frame are not in running and
            // begin in the following frame.
            foreach (MonoBehaviour b in running)
            {
                if (!b.awoken && Live(b))
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            }
            foreach (MonoBehaviour b in running)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in running)
            {
                if (b.started && Live(b))
                {
                    b.Call("Update");
                }
            }
            foreach (MonoBehaviour b in running)
            {
                if (Live(b))
                {
                    b.StepCoroutines();
                }
            }
            inFrame = false;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return b.gameObject.inScene && b.gameObject.activeInHierarchy && b.enabled;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void Quit()
        {
            Engine.QuitCalled = true;
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape exists here, so the key command's Enum.Parse fails for every other name that
        /// Unity accepts.
        /// </summary>
        Escape
    }

    public static class Input
    {
        internal static HashSet<int> mouse = new HashSet<int>(), nextMouse = new HashSet<int>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int button)
        {
            return mouse.Contains(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        internal static void NextFrame()
        {
            mouse = nextMouse;
            keys = nextKeys;
            nextMouse = new HashSet<int>();
            nextKeys = new HashSet<KeyCode>();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return prefs.TryGetValue(key, out value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return prefs.TryGetValue(key, out value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The art is not in this code: each resource is a blank GameObject named after its path.
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.Prefab(new GameObject(path));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}
