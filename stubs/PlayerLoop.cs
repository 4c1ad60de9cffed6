// The engine stand-in's own player loop, in place of the Unity player: the host registers a builder
// for each scene, feeds input and runs frames. Not an engine API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<(Component owner, IEnumerator steps, int resumeFrame)> coroutines = new List<(Component, IEnumerator, int)>();
        static readonly List<Touch> touchesToGive = new List<Touch>();
        static readonly HashSet<KeyCode> keysToGive = new HashSet<KeyCode>();
        static int? sceneToLoad;

        public static bool HasQuit { get; private set; }

        /// <summary>Every object not destroyed, active or not, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        public static void Register(int scene, Action builder) => scenes[scene] = builder;

        /// <summary>Input for the next frame only.</summary>
        public static void Give(Touch touch) => touchesToGive.Add(touch);

        public static void Give(KeyCode key) => keysToGive.Add(key);

        /// <summary>Starts afresh: no objects, no preferences, no plugin calls, frame 0.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            touchesToGive.Clear();
            keysToGive.Clear();
            sceneToLoad = null;
            HasQuit = false;
            Time.frameCount = 0;
            PlayerPrefs.ints.Clear();
            AndroidJavaObject.Calls.Clear();
        }

        /// <summary>The scene is loaded before the next frame.</summary>
        internal static void Load(int scene) => sceneToLoad = scene;

        internal static void Quit()
        {
            foreach (Component component in Running())
            {
                component.Call("OnApplicationQuit");
            }
            HasQuit = true;
        }

        /// <summary>
        /// One frame: a pending scene load, then Start where it has not run, Update, the coroutines
        /// that are due, and OnBecameVisible the first frame an object is active.
        /// </summary>
        public static void Frame()
        {
            if (HasQuit)
            {
                return;
            }
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
                objects.RemoveAll(o => o.destroyed);
                scenes[scene]();
            }
            Time.frameCount++;
            Input.touches = touchesToGive.ToArray();
            Input.keys.UnionWith(keysToGive);
            touchesToGive.Clear();
            keysToGive.Clear();

            foreach (Component component in Running())
            {
                Start(component);
            }
            foreach (Component component in Running())
            {
                Start(component);
                component.Call("Update");
            }
            foreach (var coroutine in coroutines.Where(c => c.resumeFrame <= Time.frameCount).ToList())
            {
                coroutines.Remove(coroutine);
                if (coroutine.owner)
                {
                    Resume(coroutine.owner, coroutine.steps);
                }
            }
            foreach (Component component in Running().Where(c => !c.seen))
            {
                component.seen = true;
                component.Call("OnBecameVisible");
            }

            Input.touches = new Touch[0];
            Input.keys.Clear();
        }

        /// <summary>The live components of active objects, each checked when it is reached.</summary>
        static IEnumerable<Component> Running() =>
            objects.ToList().SelectMany(o => o.components.ToList()).Where(c => !c.destroyed && c.gameObject.activeSelf);

        static void Start(Component component)
        {
            if (!component.started)
            {
                component.started = true;
                if (component.Call("Start") is IEnumerator steps)
                {
                    Resume(component, steps);
                }
            }
        }

        /// <summary>Runs a coroutine to its next yield: a WaitForSeconds in game time, else a frame.</summary>
        static void Resume(Component owner, IEnumerator steps)
        {
            if (steps.MoveNext())
            {
                int frames = steps.Current is WaitForSeconds wait ? (int)Math.Ceiling(wait.seconds / Time.deltaTime - 0.001) : 1;
                coroutines.Add((owner, steps, Time.frameCount + Math.Max(frames, 1)));
            }
        }
    }
}
