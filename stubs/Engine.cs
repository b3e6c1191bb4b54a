// Stand-in for Unity: the frame, the calls Unity makes by name, time, logging, PlayerPrefs,
// Application, assets and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>Runs the objects: one frame is a fixed step of Time.deltaTime.</summary>
    public static partial class EngineLoop
    {
        internal class Coroutine
        {
            public MonoBehaviour Owner;
            public IEnumerator Routine;
            public float ResumeTime;
        }

        internal static List<GameObject> m_objects = new List<GameObject>();
        internal static List<GameObject> m_destroyQueue = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float time)> m_invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Coroutine> m_coroutines = new List<Coroutine>();
        private static HashSet<(BoxCollider, BoxCollider)> m_touching = new HashSet<(BoxCollider, BoxCollider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> m_methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Destroys every object and clears time, input and PlayerPrefs, as a fresh start would; Random starts from a fixed seed, so the same calls draw the same values.</summary>
        public static void Reset()
        {
            m_objects.ForEach(MarkDestroyed);
            m_objects = new List<GameObject>();
            m_destroyQueue = new List<GameObject>();
            m_invokes = new List<(MonoBehaviour, string, float)>();
            m_coroutines = new List<Coroutine>();
            m_touching = new HashSet<(BoxCollider, BoxCollider)>();
            Time.time = 0;
            Random.m_random = new System.Random(1);
            InputSystem.InputAction.m_values.Clear();
            PlayerPrefs.m_values = null;
            Application.m_isQuitting = false;
            UI.Button.m_selected = null;
        }

        /// <summary>Calls a message such as Update by name on one behaviour, private or not; an exception is logged.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            Type type = behaviour.GetType();
            if (!m_methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                }
                m_methods[(type, message)] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(behaviour, arguments));
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Exception cause = exception is TargetInvocationException ? exception.InnerException : exception;
                Debug.LogError(cause.GetType().Name + ": " + cause.Message + "\n" + cause.StackTrace);
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour) => !behaviour.m_destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.m_awoken)
            {
                behaviour.m_awoken = true;
                Send(behaviour, "Awake");
            }
            if (!behaviour.m_live && IsRunning(behaviour))
            {
                behaviour.m_live = true;
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>Awake and OnEnable for an object that has become active, then for its active children.</summary>
        internal static void Activate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (gameObject.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
            foreach (Transform child in gameObject.transform.m_children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.m_live)
                {
                    behaviour.m_live = false;
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in gameObject.transform.m_children.ToList())
            {
                Deactivate(child.gameObject);
            }
        }

        private static List<T> Running<T>() where T : Behaviour => FindAll<T>().Where(c => c.enabled).ToList();

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>())
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate, rigidbodies, triggers, Update, coroutines and
        /// invokes, then the destroys.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>())
            {
                if (!behaviour.m_started && IsRunning(behaviour))
                {
                    behaviour.m_started = true;
                    Send(behaviour, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which may run it zero or
            // several times per frame to keep its fixed step.
            SendAll("FixedUpdate");
            foreach (Rigidbody body in FindAll<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            CheckTriggers();
            SendAll("Update");
            foreach (Coroutine coroutine in m_coroutines.ToList())
            {
                // A coroutine stopped earlier in this frame is no longer in the list.
                if (coroutine.ResumeTime <= Time.time && m_coroutines.Remove(coroutine))
                {
                    Step(coroutine);
                }
            }
            foreach (var invoke in m_invokes.Where(i => i.time <= Time.time).ToList())
            {
                if (m_invokes.Remove(invoke) && !invoke.target.m_destroyed)
                {
                    Send(invoke.target, invoke.method);
                }
            }
            DestroyQueued();
        }

        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.Owner.m_destroyed || !coroutine.Owner.gameObject.activeInHierarchy)
            {
                return;
            }
            bool running = false;
            Guard(() => running = coroutine.Routine.MoveNext());
            if (running)
            {
                coroutine.ResumeTime = Time.time + (coroutine.Routine.Current is WaitForSeconds wait ? wait.m_seconds : 0);
                m_coroutines.Add(coroutine);
            }
        }

        /// <summary>OnTriggerEnter goes to both objects' behaviours when two box colliders start to overlap.</summary>
        private static void CheckTriggers()
        {
            List<BoxCollider> colliders = Running<BoxCollider>();
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Only the start of an overlap, found by comparing against last frame's pairs, raises
            // OnTriggerEnter; unlike Unity, no OnTriggerStay or OnTriggerExit is ever sent.
            foreach ((BoxCollider a, BoxCollider b) in touching.Where(pair => !m_touching.Contains(pair)).ToList())
            {
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
            m_touching = touching;
        }

        private static void SendTrigger(Collider self, Collider other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (IsRunning(behaviour) && !self.m_destroyed && !other.m_destroyed)
                {
                    Send(behaviour, "OnTriggerEnter", other);
                }
            }
        }

        private static void DestroyQueued()
        {
            List<GameObject> queue = m_destroyQueue;
            m_destroyQueue = new List<GameObject>();
            foreach (GameObject gameObject in queue.Where(o => !o.m_destroyed))
            {
                if (gameObject.activeInHierarchy)
                {
                    Deactivate(gameObject);
                }
                gameObject.transform.SetParent(null);
                MarkDestroyed(gameObject);
            }
            m_objects.RemoveAll(o => o.m_destroyed);
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.m_destroyed = true;
            gameObject.m_components.ForEach(component => component.m_destroyed = true);
            gameObject.transform.m_children.ForEach(child => MarkDestroyed(child.gameObject));
        }

        /// <summary>Runs the game for a span of game time, or until Application.Quit.</summary>
        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.m_isQuitting; i++)
            {
                Frame();
            }
        }

        /// <summary>The components of the given type on active objects, or on all objects.</summary>
        public static IEnumerable<T> FindAll<T>(bool includeInactive = false)
            => m_objects.Where(o => !o.m_destroyed && (includeInactive || o.activeInHierarchy)).SelectMany(o => o.m_components.OfType<T>());
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime for each frame and lets fixedDeltaTime be changed. Here both
        /// are constants of 0.02, so Wait(1) runs 50 frames.
        /// </summary>
        public const float deltaTime = 0.02f;
        public const float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        internal static bool m_isQuitting;

        /// <summary>The version of the game assembly that asks for it.</summary>
        public static string version
        {
            // Unity returns the version from Player Settings; here it is the calling assembly's
            // version cut to three parts, read from the method that calls this getter.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Assembly.GetCallingAssembly().GetName().Version.ToString(3);
        }

        /// <summary>
        /// Unity ends the application (outside the editor); here Quit only sets a flag that stops
        /// Wait before its next frame.
        /// </summary>
        public static void Quit()
        {
            m_isQuitting = true;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder: read at the first use, written by Save.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        /// <summary>
        /// Unity's PlayerPrefs also store floats and strings; this one holds only ints, saved as
        /// one key=value line each.
        /// </summary>
        internal static Dictionary<string, int> m_values;

        private static Dictionary<string, int> Values => m_values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>There is no renderer: nothing is drawn.</summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank placeholder with a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    /// <summary>Remembers what it plays, for a clip's length from Play.</summary>
    public class AudioSource : Behaviour
    {
        private bool m_playing;
        private float m_startTime;

        /// <summary>
        /// In Unity, a true value starts the clip when the source awakes; nothing in this class
        /// reads it, so sound starts only on Play.
        /// </summary>
        public bool playOnAwake = true;
        public AudioClip clip;
        public AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying => m_playing && clip != null && Time.time - m_startTime < clip.length;

        public void Play()
        {
            m_playing = true;
            m_startTime = Time.time;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
