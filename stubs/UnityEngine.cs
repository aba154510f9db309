// Stands in for the Unity engine: only the members the game's scripts call, and a player loop (Engine) that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Schedule(obj, null, t, false, () => Engine.DestroyNow(obj));
        }

        /// <summary>
        /// Only a null reference is false here; in Unity an object that has been destroyed also
        /// tests false, while here it stays true after Destroy.
        /// </summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started, destroyed;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time, false, () => Engine.Call(this, methodName));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.pending.RemoveAll(p => p.owner == this && p.name == methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        public readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable at once, and
            // Awake on first activation, while Engine runs Awake and Start at the next frame.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake inside AddComponent when the object is active; here Awake waits for
            // the next Engine frame.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method name with no receiver does nothing here, while Unity's default option logs
            // an error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta) return target;
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime, time, unscaledTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static string loadedLevelName = "";
        public static string bundleIdentifier = "com.example.mission";

        public static void LoadLevel(string name) => Engine.levelToLoad = name;
        /// <summary>
        /// The index becomes a level name such as "2", which Scene.Build leaves empty, unlike
        /// Unity, which loads the scene at that build index.
        /// </summary>
        public static void LoadLevel(int index) => LoadLevel(index.ToString());
        public static void OpenURL(string url) => Debug.Log("Open URL " + url);
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// A settable field here that only Play, Pause and UnPause also change; in Unity isPlaying
        /// is read-only and reports real playback.
        /// </summary>
        public bool isPlaying;

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; } = "";

        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        // Layer weights only blend poses, and nothing is drawn here.
        public void SetLayerWeight(int layerIndex, float weight)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        public AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name) => name == state;
    }

    /// <summary>
    /// Kept in memory, read on first use from PlayerPrefs.txt in the working directory and written back on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FileName))
                    foreach (string[] line in File.ReadAllLines(FileName).Select(l => l.Split('\t')))
                        prefs[line[1]] = line[0] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)int.Parse(line[2]);
                return prefs;
            }
        }

        public static int GetInt(string key) => Prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static float GetFloat(string key) => Prefs.TryGetValue(key, out object value) && value is float f ? f : 0f;
        public static void SetInt(string key, int value) => Save(key, value);
        public static void SetFloat(string key, float value) => Save(key, value);
        public static void DeleteAll() => Save(null, null);

        static void Save(string key, object value)
        {
            if (key == null) Prefs.Clear();
            else Prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(p => (p.Value is float ? "f\t" : "i\t") + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>
    /// The player loop; not Unity API. Run plays frames of 0.02 s real time; BuildLevel builds a scene by name.
    /// </summary>
    public static class Engine
    {
        internal class Pending
        {
            public Object owner;
            public string name;
            public double due;
            public bool real;
            public int frame = -1;
            public Action run;
        }

        public static Action<string> BuildLevel;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Pending> pending = new List<Pending>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static string levelToLoad;
        static HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double scaled, real, fixedTime;
        static int frame;

        public static void ReleaseKey(KeyCode key) => released.Add(key);

        public static void Run(float seconds)
        {
            // Every frame lasts exactly 0.02 s, unlike Unity's varying frame time; e.g. 1 s gives
            // 50 frames.
            for (int n = (int)Math.Round(seconds / 0.02); n > 0; n--)
                Frame();
        }

        static void Frame()
        {
            frame++;
            keysUp = released;
            released = new HashSet<KeyCode>();
            foreach (Component c in Live(false))
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            foreach (Component c in Live(false))
                if (!c.started && Enabled(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }

            real += 0.02;
            scaled += 0.02 * Time.timeScale;
            Time.unscaledTime = (float)real;
            Time.time = (float)scaled;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime + Time.fixedDeltaTime <= scaled + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                foreach (Component c in Live(true)) Call(c, "FixedUpdate");
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            foreach (Component c in Live(true)) Call(c, "Update");

            for (Pending p; (p = pending.FirstOrDefault(Due)) != null;)
            {
                pending.Remove(p);
                p.run();
            }
            keysUp.Clear();
            if (levelToLoad != null) LoadLevel(levelToLoad);
        }

        static bool Enabled(Component c) => !(c is Behaviour b) || b.enabled;

        static bool Due(Pending p) => p.frame < frame && (p.real ? real : scaled) >= p.due - 1e-6;

        // Behaviours on active objects; once started, only the enabled ones, checked again as each is reached.
        static IEnumerable<Component> Live(bool started) => components.ToList().Where(c => !c.destroyed && c.gameObject.activeInHierarchy && (!started || c.started && Enabled(c)));

        public static void LoadLevel(string name)
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            pending.Clear();
            levelToLoad = null;
            Application.loadedLevelName = name;
            BuildLevel?.Invoke(name);
        }

        internal static void Call(Component target, string methodName, object value = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
                methods[(type, methodName)] = method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal static void Schedule(Object owner, string name, float seconds, bool realtime, Action run)
        {
            pending.Add(new Pending { owner = owner, name = name, due = (realtime ? real : scaled) + seconds, real = realtime, run = run });
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            Action next = () => Step(owner, routine);
            if (routine.Current is WaitForSeconds wait) Schedule(owner, null, wait.seconds, false, next);
            else if (routine.Current is WaitForSecondsRealtime realtime) Schedule(owner, null, realtime.seconds, true, next);
            else pending.Add(new Pending { owner = owner, frame = frame, run = next });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                g.transform.SetParent(null);
                objects.Remove(g);
                foreach (Component c in g.components.ToList()) DestroyNow(c);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            pending.RemoveAll(p => p.owner == obj);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class GraphicRaycaster : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        public readonly SliderEvent onValueChanged = new SliderEvent();
        float current;

        public float value
        {
            get => current;
            set
            {
                // No range is kept here, unlike Unity's Slider, which clamps value to minValue and
                // maxValue (0 to 1 by default); listeners fire only when the value changes.
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public class SliderEvent
        {
            Action<float> listeners;

            public void AddListener(Action<float> call) => listeners += call;
            internal void Invoke(float value) => listeners?.Invoke(value);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool walking;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                walking = true;
            }
        }

        public void Stop() => walking = false;

        void Update()
        {
            // Moves in a straight line toward the destination at a fixed speed, with none of the
            // pathfinding, acceleration or obstacle avoidance that Unity's agent uses.
            if (walking) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}
