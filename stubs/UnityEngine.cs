// Stand-in for the Unity engine (UnityEngine): plain C# objects, no rendering, physics or sound.
// Only the members that the game's scripts, the example and the tests call. The player loop that
// runs these objects is in PlayerLoop.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>False when null or destroyed, as the engine's objects test.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject gameObject)
            {
                gameObject.components.ForEach(component => component.destroyed = true);
            }
        }

        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Player.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
        }

        public Transform transform { get; } = new Transform();
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Adds the component and runs its Awake.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Call("Awake");
            return component;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Player.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>
        /// Calls the named method, private ones too, on every component: the overload that takes the
        /// value, or else the one that takes nothing. A UI button and the Java plugin's
        /// UnitySendMessage reach the scripts this way.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (Component component in components.ToList())
            {
                MethodInfo[] named = component.GetType().GetMethods(Component.Messages).Where(m => m.Name == methodName).ToArray();
                MethodInfo method = named.FirstOrDefault(m => m.GetParameters().Length == args.Length)
                    ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
                    received = true;
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started, seen;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Runs an engine message (Awake, Start, Update, ...) where the script has one.</summary>
        internal object Call(string message) =>
            GetType().GetMethod(message, Messages, null, Type.EmptyTypes, null)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>No parents here, so position and localPosition are one value.</summary>
    public class Transform
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get => position; set => position = value; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    }

    /// <summary>An orthographic camera at the origin on a 480 x 800 pixel screen, 80 pixels a unit.</summary>
    public class Camera : Component
    {
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3((position.x - 240) / 80, (position.y - 400) / 80, position.z);
    }

    public class AudioSource : Component
    {
        public void Play() => Debug.Log("audio: " + gameObject.name + " played");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    /// <summary>In memory and empty at start, so the game reads as free.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteKey(string key) => ints.Remove(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Player.Quit();

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url + " (there is no store here)");

        public static void LoadLevel(int index) => Player.Load(index);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Nobody signs in here: authentication answers false.</summary>
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard UI");

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(false);
        }
    }

    /// <summary>
    /// Stands in for the game's Java plugin on a phone: each call is printed as
    /// "plugin: Method arg1 arg2" and kept in Calls, and does nothing more.
    /// </summary>
    public class AndroidJavaObject
    {
        public static readonly List<string> Calls = new List<string>();

        public AndroidJavaObject(string className)
        {
        }

        public void Call(string methodName, params object[] args)
        {
            string call = string.Join(" ", args.Prepend(methodName));
            Calls.Add(call);
            Console.WriteLine("plugin: " + call);
        }
    }
}
