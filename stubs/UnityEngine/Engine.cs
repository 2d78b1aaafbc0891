// Stand-in for the Unity engine: the player's frame loop, scenes, time, input and the application,
// driven one frame at a time by the host (the example, or a test).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>What each scene holds: the action that creates its objects when it loads.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quitCalled { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static double now;
        internal static string levelToLoad;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        /// <summary>
        /// One frame: new components start, due Invokes run, trigger entries are sent, Update runs, then
        /// Destroys and a pending level load take effect.
        /// </summary>
        public static void Step(float deltaTime)
        {
            now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)now;
            List<MonoBehaviour> running = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in running.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Invocation i in invokes.Where(i => i.due <= now).OrderBy(i => i.due).ToList())
            {
                do
                {
                    Call(i.target, i.method);
                    i.due += i.rate;
                } while (i.rate > 0 && i.due <= now);
                if (i.rate <= 0)
                {
                    invokes.Remove(i);
                }
            }
            SendTriggers();
            foreach (MonoBehaviour b in running.Where(b => b.started))
            {
                Call(b, "Update");
            }
            Input.EndFrame();
            foreach (GameObject o in destroyed)
            {
                Remove(o);
            }
            destroyed.Clear();
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                objects.ToList().ForEach(Remove);
                levelToLoad = null;
                Application.loadedLevelName = level;
                scenes[level]();
            }
        }

        /// <summary>Empties the running scene and the engine's state, for a fresh start.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            touching.Clear();
            now = Time.time = 0;
            levelToLoad = Application.loadedLevelName = null;
            quitCalled = false;
            Input.EndFrame();
        }

        /// <summary>OnTriggerEnter(other) goes to both objects on the frame that their unit boxes first overlap.</summary>
        static void SendTriggers()
        {
            List<Collider> colliders = objects.SelectMany(o => o.components.OfType<Collider>()).ToList();
            HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    if (Math.Abs(pa.x - pb.x) < 1 && Math.Abs(pa.y - pb.y) < 1 && overlapping.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                }
            }
            touching = overlapping;
        }

        static void Remove(GameObject o)
        {
            o.transform.children.ToList().ForEach(t => Remove(t.gameObject));
            objects.Remove(o);
            invokes.RemoveAll(i => i.target.gameObject == o);
            o.transform.parent = null;
        }

        internal static void Send(GameObject o, string method, params object[] args)
        {
            foreach (Component c in o.components.ToList())
            {
                Call(c, method, args);
            }
        }

        /// <summary>Calls the method by name, public or private; what it throws goes to stderr, and the frame goes on.</summary>
        static void Call(Component c, string method, params object[] args)
        {
            try
            {
                c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

        /// <summary>The host presses a button: it is down on the next frame.</summary>
        public static void PressButton(string buttonName) => down.Add(buttonName);

        public static void ReleaseButton(string buttonName) => up.Add(buttonName);

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Takes effect at the end of the frame: the running scene goes, the named one is created.</summary>
        public static void LoadLevel(string name) => Engine.levelToLoad = name;

        public static void Quit() => Engine.quitCalled = true;
    }
}
