// Stand-in for the Unity engine's core (namespace UnityEngine): game objects, components, frames,
// coroutines, Invoke, PlayerPrefs, Application, Debug. Only what the game's scripts and the example
// call. The class Engine is the stand-in's own driver: the example builds scenes and runs frames
// through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.1f;
        public static Action<int> SceneBuilder;
        public static bool HasQuit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> born = new List<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static long frame;

        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public long wake;
        }

        public static IEnumerable<GameObject> Objects => objects;

        // A new start of the app: no objects, routines, permission dialogs or granted permissions.
        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear();
            born.Clear();
            routines.Clear();
            Android.Permission.granted.Clear();
            Android.Permission.dialogs.Clear();
            HasQuit = false;
        }

        // Clears the scene's objects (not the persistent ones), builds scene i, then Awake and Start.
        internal static void Load(int scene)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList()) Remove(go);
            SceneBuilder?.Invoke(scene);
            var created = born.ToList();
            born.Clear();
            // Awake runs on every new component, even on inactive objects, and Start follows
            // before any frame. Unity skips Awake for inactive objects.
            foreach (var c in created) Call(c, "Awake");
            foreach (var c in created) Call(c, "Start");
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList())
                if (b.enabled && !b.gameObject.destroyed) Call(b, "Update");
            Android.Permission.Answer();
            foreach (var r in routines.Where(r => r.wake <= frame).ToList()) Step(r);
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children) Remove(child.gameObject);
        }

        internal static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
        }

        // Runs a routine up to its next yield: null waits a frame, WaitForSeconds its time, and a
        // yielded routine runs nested.
        static void Step(Routine r)
        {
            while (r.stack.Count > 0 && !r.owner.gameObject.destroyed)
            {
                var top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                float seconds = (top.Current as WaitForSeconds)?.seconds ?? 0;
                // Waits are whole frames of 0.1 s, with at least one frame: WaitForSeconds(1)
                // waits 10 frames. Unity measures the wait in game time.
                r.wake = frame + Math.Max(1, (long)Math.Round(seconds / FrameTime));
                return;
            }
            routines.Remove(r);
        }
    }

    // As in Unity, a destroyed object equals null.
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool alive => true;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || !a.alive) && (b is null || !b.alive);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            // Removes the object at once and ignores a component argument. Unity destroys either
            // kind, after the current update loop.
            if (obj is GameObject go) Engine.Remove(go);
        }

        /// <summary>
        /// Only a GameObject is accepted here, and a component argument throws
        /// InvalidCastException. Unity keeps the component's object instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, destroyed;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal override bool alive => !destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Only a scene load drains this list, so a component added outside a scene build never
            // gets Awake or Start. Unity calls Awake inside AddComponent.
            Engine.born.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool alive => !gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            // The old parent keeps this transform in its children list, whereas Unity moves it.
            parent = newParent;
            newParent.children.Add(this);
        }

        /// <summary>
        /// Matches direct children only, whereas Unity also follows paths such as "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Waits a frame at a time until the predicate holds.
    public class WaitUntil : IEnumerator
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public object Current => null;
        public bool MoveNext() => !predicate();
        public void Reset() { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.HasQuit = true;
        }
    }

    // Kept in playerprefs.json in the working folder, so they last between runs.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.CurrentDirectory, "playerprefs.json");

        static Dictionary<string, string> Load() =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static string GetString(string key) => Load().TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteKey(string key)
        {
            var prefs = Load();
            if (prefs.Remove(key)) File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public class Animator : Behaviour
    {
        bool playing;

        public new bool enabled
        {
            // Starts false, whereas an Animator in Unity starts enabled. Code that holds it as a
            // Behaviour reads the base enabled property instead.
            get => playing;
            set { playing = value; Debug.Log("Animator " + name + (value ? " playing" : " stopped")); }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource.PlayOneShot: " + clip.name);
    }
}
