// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, TMPro): not a rebuild of it, only the
// members that the scripts and the start call, and a player loop (Player.Frame) that calls Start
// and resumes coroutines the way Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public readonly string name;
        public bool activeSelf = true;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>
        /// Unlike Unity, which calls Awake as soon as a component is added, this stub never calls
        /// Awake; Start waits for the next Player.Frame.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Player.unstarted.Add(behaviour);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var routine = new Player.Routine { owner = this, name = methodName };
            Player.routines.Add(routine);
            routine.body = (IEnumerator)Player.Call(() => method.Invoke(this, value == null ? null : new[] { value }));
            Player.Step(routine);
        }

        public void StopCoroutine(string methodName)
        {
            Player.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    /// <summary>
    /// The player loop: each Frame calls Start on the components added since the last one, then
    /// resumes each coroutine whose wait has passed. An exception is logged and the loop goes on.
    /// </summary>
    public static class Player
    {
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public DateTime wake; }

        internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();

        public static void Frame()
        {
            foreach (var behaviour in unstarted.ToArray())
            {
                unstarted.Remove(behaviour);
                var start = behaviour.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (start != null) Call(() => start.Invoke(behaviour, null));
            }
            foreach (var routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.wake <= DateTime.Now) Step(routine);
            }
        }

        /// <summary>Runs a call from the engine or a button; what it throws is logged.</summary>
        public static object Call(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (Exception exception)
            {
                Debug.Log(exception is TargetInvocationException ? exception.InnerException : exception);
                return null;
            }
        }

        internal static void Step(Routine routine)
        {
            if (routine.body == null || Call(() => routine.body.MoveNext()) as bool? != true)
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.body.Current as WaitForSeconds;
            // Waits run on wall-clock time with no time scale, unlike Unity's scaled
            // WaitForSeconds; any other yielded value, a nested coroutine included, resumes on the
            // next frame here instead of being waited for.
            routine.wake = DateTime.Now.AddSeconds(wait == null ? 0 : wait.seconds);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which keeps them between
        /// runs.
        /// </summary>
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) { values[key] = value; }

        public static string GetString(string key) { return values.TryGetValue(key, out var value) ? value : ""; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

        public static Color green { get { return new Color(0f, 1f, 0f); } }

        public static Color red { get { return new Color(1f, 0f, 0f); } }

        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public class Texture
    {
        public string name;
    }

    public struct WebCamDevice
    {
        public string name;
    }

    /// <summary>The cameras are those that the run names in WEBCAM_DEVICES, comma-separated.</summary>
    public class WebCamTexture : Texture
    {
        public bool isPlaying;

        public WebCamTexture(string deviceName) { name = deviceName; }

        public static WebCamDevice[] devices
        {
            get
            {
                return (Environment.GetEnvironmentVariable("WEBCAM_DEVICES") ?? "")
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(name => new WebCamDevice { name = name }).ToArray();
            }
        }

        public void Play() { isPlaying = true; }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Component
    {
        public Texture texture;
    }

    public class Toggle : Component
    {
        /// <summary>
        /// Setting isOn here raises no onValueChanged, unlike Unity's Toggle, so Scene.Press calls
        /// Ontogglechecked itself.
        /// </summary>
        public bool isOn;
        public bool interactable = true;

        public void SetIsOnWithoutNotify(bool value) { isOn = value; }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color color;
    }
}
