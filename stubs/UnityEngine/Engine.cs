// A stand-in for the Unity engine: the frame loop, scenes, input, time and the small static helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // What the Unity player does: keeps the scene's objects and runs frames of 0.02 seconds.
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quit;
        internal static int sceneIndex = -1;
        internal static int pendingScene = -1;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Call> calls = new List<Call>();
        internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static long frame;

        internal static double time => frame * 0.02;

        public static List<GameObject> Live()
        {
            return objects.Where(o => o.activeInHierarchy).ToList();
        }

        // Destroys every object, then builds the scene registered under that build index.
        public static void Load(int index)
        {
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
            }
            objects.Clear();
            calls.Clear();
            destroys.Clear();
            Physics.touching.Clear();
            pendingScene = -1;
            sceneIndex = index;
            Console.WriteLine("Scene " + index + " loaded");
            scenes[index]();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !quit; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            frame++;
            List<MonoBehaviour> behaviours = Live().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            // Awake and Start both run at the start of the next Step, for scene objects and
            // Instantiate clones alike. Unity, by contrast, calls Awake as soon as an active
            // object is created or instantiated.
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once per frame here, whereas Unity may run it zero or
            // several times in a frame.
            SendAll(behaviours, "FixedUpdate");
            Physics.Simulate();
            SendAll(behaviours, "Update");
            Input.up.Clear();
            foreach (Call call in calls.Where(c => c.due <= time + 1e-4).ToList())
            {
                if (call.target.gameObject.activeInHierarchy)
                {
                    Send(call.target, call.method);
                }
                call.due += call.rate;
                if (call.rate <= 0)
                {
                    calls.Remove(call);
                }
            }
            foreach (var entry in destroys.Where(d => d.due <= time + 1e-4).ToList())
            {
                destroys.Remove(entry);
                Kill(entry.obj as GameObject);
            }
            calls.RemoveAll(c => c.target.gameObject.destroyed);
            if (pendingScene >= 0)
            {
                Load(pendingScene);
            }
        }

        static void Kill(GameObject obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            objects.Remove(obj);
            obj.transform.parentTransform?.children.Remove(obj.transform);
            foreach (Transform child in obj.transform.children.ToList())
            {
                Kill(child.gameObject);
            }
        }

        internal static void SendAll(List<MonoBehaviour> behaviours, string message, params object[] args)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Send(b, message, args);
                }
            }
        }

        // Messages are found by name, private or public, as Unity does.
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds, whereas Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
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
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public enum KeyCode { LeftShift, RightShift, Mouse0, M }

    // The example sets the axes, the held keys and the mouse; a key let go reads as up for one frame.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
            {
                up.Add(key);
            }
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Mathf
    {
        public static float Log10(float f)
        {
            return (float)Math.Log10(f);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // A load runs at the end of the frame: every object of the scene goes, static fields stay.
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.sceneIndex };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Events
{
    // Only named by a using in the scripts.
    public class UnityEvent
    {
    }
}
