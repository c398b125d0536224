// Stand-in for the Unity engine's player loop (the engine is not here): it runs the behaviours of
// the objects in the scene frame by frame and loads the scenes that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames of 1/60 s of game time as fast as the machine goes. A frame: Awake and Start where
    /// due, Update, due Invokes and coroutines, LateUpdate, trails record, then pending Destroys and a
    /// pending scene load. What the host did between two frames takes effect before the next one.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int loading = -1;
        internal static int buildIndex = -1;
        private static long frame;

        /// <summary>Game time in seconds.</summary>
        public static double time { get; private set; }

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit { get; internal set; }

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>build creates the scene's objects, as the scene file would hold them.</summary>
        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        public static void Frame()
        {
            EndFrame();
            time = ++frame / 60.0;
            Wake();
            Each(b => !b.started, b => { b.started = true; b.Call("Start"); });
            Each(b => b.started, b => b.Call("Update"));
            Each(b => b.started, b => b.RunDue());
            Each(b => b.started, b => b.Call("LateUpdate"));
            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeInHierarchy)
                {
                    o.GetComponent<TrailRenderer>()?.Record();
                }
            }
            EndFrame();
        }

        private static void Wake()
        {
            Each(b => !b.awoken, b => { b.awoken = true; b.Call("Awake"); });
        }

        private static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> run)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (o.activeInHierarchy && when(b))
                    {
                        run(b);
                    }
                }
            }
        }

        /// <summary>A Destroy called by an Awake of the loaded scene takes effect at the end of the next frame.</summary>
        private static void EndFrame()
        {
            foreach (GameObject o in doomed)
            {
                objects.RemoveAll(x => x.IsUnder(o));
            }
            doomed.Clear();
            if (loading >= 0)
            {
                // Only the objects kept by DontDestroyOnLoad outlive a scene.
                objects.RemoveAll(o => !o.Root.kept);
                buildIndex = loading;
                loading = -1;
                scenes[buildIndex]();
                Wake();
            }
        }
    }
}
