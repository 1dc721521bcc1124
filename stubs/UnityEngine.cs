// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// and the player call. It runs them for real: scenes from a build list, lifecycle methods called
// by name, frames, coroutines, Invoke and PlayerPrefs in memory. Sound, addresses and logs are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>The host's part: the build list, the live objects and the frame loop.</summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static int pending = -1;
        static int frames;

        // Plays one frame; true when it ended by loading a scene.
        public static bool Frame()
        {
            Time.time = ++frames * Time.deltaTime;
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()).ToList();
            foreach (var b in live.Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in live.Where(b => b.gameObject.activeInHierarchy)) b.Call("Update");
            foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
                if (routines.Contains(r)) Step(r);
            if (pending < 0) return false;
            var scene = scenes[pending];
            pending = -1;
            objects.Clear();
            routines.Clear();
            scene.build();
            Console.WriteLine("Scene loaded: " + scene.name);
            foreach (var g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) g.Enable();
            return true;
        }

        internal static void Step(Routine r)
        {
            if (!r.e.MoveNext()) routines.Remove(r);
            else r.at = Time.time + (r.e.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
        }
    }

    internal class Routine
    {
        public IEnumerator e;
        public float at;
    }

    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) => o != null;

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        /// <summary>
        /// No OnDisable is called here when an object is deactivated, unlike Unity, which calls it
        /// on each enabled script.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeSelf;
            activeSelf = value;
            if (value && !was && activeInHierarchy) Enable();
        }

        // Awake (once) and OnEnable on this object's scripts, then on its active children.
        internal void Enable()
        {
            foreach (var b in Behaviours())
            {
                if (!b.awoken) b.Call("Awake");
                b.awoken = true;
                b.Call("OnEnable");
            }
            foreach (var c in transform.children.ToList())
                if (c.gameObject.activeSelf) c.gameObject.Enable();
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!Behaviours().Select(b => b.Call(methodName, value == null ? null : new[] { value })).ToList().Contains(true))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// These are plain fields here, so a child's position does not follow its parent's. In
        /// Unity, position is in world space and moves with the parent.
        /// </summary>
        public Vector3 position, eulerAngles;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Unlike Unity, the old parent keeps this child in its list, and a null parent throws
        /// instead of moving the object to the root.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent = p;
            p.children.Add(this);
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), yaw = MathF.Atan2(d.x, d.z);
            eulerAngles = new Vector3((pitch * Mathf.Rad2Deg + 360) % 360, (yaw * Mathf.Rad2Deg + 360) % 360, 0);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Calls a method by name, as the engine does; a script's exception is printed and play goes on.
        internal bool Call(string method, object[] args = null)
        {
            var m = GetType().GetMethod(method, Any);
            try { m?.Invoke(this, args); }
            catch (TargetInvocationException e) { Console.WriteLine($"Exception in {GetType().Name}.{method}: {e.InnerException.Message}"); }
            return m != null;
        }

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { e = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null));

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.e == routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at 0.02 seconds a frame here, whereas Unity measures it from each
        /// real frame.
        /// </summary>
        public static float deltaTime = 0.02f, time;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed here, whereas Unity reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static void LoadLevel(string name)
        {
            int index = Engine.scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + name + "' is not in the build");
            else LoadLevel(index);
        }
    }

    public enum KeyCode { Escape, Home, Menu }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        // Turns the short way round: from 350 towards 10 goes through 0.
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        N.Quaternion q;

        // Unity's order (z, then x, then y) is System.Numerics' roll, pitch, yaw.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y / Mathf.Rad2Deg, x / Mathf.Rad2Deg, z / Mathf.Rad2Deg) };

        public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    /// <summary>A blank placeholder: the clips' sound isn't shipped.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("Sound: " + clip?.name);
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Button : Component { }
    public class Image : Component { public Color32 color = new Color32(255, 255, 255, 255); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame, as the engine does; the old scene's objects go.
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}
