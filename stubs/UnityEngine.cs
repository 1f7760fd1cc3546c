// Stand-in for the Unity engine (UnityEngine): plain code with no renderer, physics or audio. It
// keeps the scene's objects and runs their frame loop, scaled time, Invoke and coroutines, box
// triggers, key presses, PlayerPrefs in a file, and prints sounds and Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Components of the active objects, in the order the objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>()
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Copies the object with its tag, scale and its components' field values; the copy is
        /// active and its behaviours wake and start afresh.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject from = original as GameObject;
            GameObject copy = new GameObject(from.name + "(Clone)");
            copy.tag = from.tag;
            copy.transform.localPosition = from.transform.localPosition;
            copy.transform.localScale = from.transform.localScale;
            foreach (Component component in from.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awake = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            return copy as T;
        }

        /// <summary>
        /// Removes the object and its children from the scene at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Transform target = ((GameObject)obj).transform;
            foreach (GameObject o in Engine.objects.Where(o => o.transform.IsChildOf(target)).ToList())
            {
                o.SetActive(false);
                Engine.objects.Remove(o);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        /// <summary>
        /// Finds an active object by name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal bool Running => enabled && gameObject.activeInHierarchy;

        public void Invoke(string methodName, float time)
        {
            Engine.Run(this, methodName, Later(methodName, time));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, null, routine);
        }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        /// <summary>
        /// Calls the message by name, private methods too, when this behaviour has it.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>
    /// A child's position is its parent's position plus its localPosition; z is kept but plays no
    /// part in triggers.
    /// </summary>
    public class Transform
    {
        public GameObject gameObject;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        Transform parentTransform;

        public Vector3 forward => new Vector3(0, 0, 1);
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public bool IsChildOf(Transform other)
        {
            return this == other || (parentTransform != null && parentTransform.IsChildOf(other));
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude == 0 ? zero : this / magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
        }
    }

    /// <summary>
    /// A rotation kept as Euler angles in degrees; in 2D only z turns.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Rect
    {
        public float width, height;
    }

    /// <summary>
    /// A UI element's size; its rect follows sizeDelta.
    /// </summary>
    public class RectTransform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Log(float f, float p) => MathF.Log(f, p);
        public static float Floor(float f) => MathF.Floor(f);
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float value => (float)generator.NextDouble();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + value * (maxInclusive - minInclusive);
        }
    }

    /// <summary>
    /// deltaTime is the 1/60 s frame times timeScale; timeSinceLevelLoad adds it up from each
    /// scene load.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// The key the program pressed; it is down for the next frame only.
        /// </summary>
        public static KeyCode? pressed;

        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    /// <summary>
    /// Ints and floats kept in a file beside the program's binaries; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => HasKey(key) ? int.Parse(Values[key]) : 0;
        public static float GetFloat(string key) => HasKey(key) ? float.Parse(Values[key]) : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString());

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(path);
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the program's command loop ends on it.
        /// </summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A trigger box of size times |localScale|, centred on the object's position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
    }

    /// <summary>
    /// A blank material: it keeps texture offsets by property name and draws nothing.
    /// </summary>
    public class Material
    {
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Animator : Behaviour
    {
    }

    /// <summary>
    /// No sound is made: Play prints "play NAME" with its object's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("play " + gameObject.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// An Invoke or a coroutine waiting on scaled time.
    /// </summary>
    class Routine
    {
        public MonoBehaviour owner;
        public string name;
        public IEnumerator steps;
        public float wait;

        public bool Step()
        {
            if (!steps.MoveNext())
            {
                return false;
            }
            wait = steps.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }
    }

    /// <summary>
    /// The engine's player loop, driven by the program: each Frame plays 1/60 s.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Empties the scene, as when the program starts afresh.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            SceneManager.pending = null;
            Time.timeScale = 1;
            Application.quitRequested = false;
        }

        public static void Frame()
        {
            if (SceneManager.pending != null)
            {
                Load();
            }
            Time.deltaTime = Time.timeScale / 60f;
            Time.timeSinceLevelLoad += Time.deltaTime;

            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awake && b.gameObject.activeInHierarchy))
            {
                b.awake = true;
                b.Send("Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.Running))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.Running))
            {
                b.Send("Update");
            }

            foreach (Routine r in routines.ToList())
            {
                if (!objects.Contains(r.owner.gameObject))
                {
                    routines.Remove(r);
                }
                else if (routines.Contains(r) && (r.wait -= Time.deltaTime) <= 0 && !r.Step())
                {
                    routines.Remove(r);
                }
            }

            Triggers();
            Input.pressed = null;
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, name = name, steps = steps };
            if (routine.Step())
            {
                routines.Add(routine);
            }
        }

        /// <summary>
        /// A snapshot of the behaviours on active objects: what activates during a pass waits for
        /// the next frame.
        /// </summary>
        static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// All but DontDestroyOnLoad objects go, then the builder of the scene makes it.
        /// </summary>
        static void Load()
        {
            foreach (GameObject o in objects.Where(o => !o.transform.root.gameObject.keep).ToList())
            {
                Object.Destroy(o);
            }
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            Time.timeSinceLevelLoad = 0;
            SceneManager.builders[scene]();
        }

        /// <summary>
        /// Pairs of boxes that start to overlap get OnTriggerEnter2D, pairs that stop get
        /// OnTriggerExit2D; both sides hear it.
        /// </summary>
        static void Triggers()
        {
            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    if (Overlap(boxes[i], boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !touching.Contains(p)))
            {
                Tell(a, b, "OnTriggerEnter2D");
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)))
            {
                Tell(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
            return MathF.Abs(pa.x - pb.x) * 2 < a.size.x * MathF.Abs(sa.x) + b.size.x * MathF.Abs(sb.x)
                && MathF.Abs(pa.y - pb.y) * 2 < a.size.y * MathF.Abs(sa.y) + b.size.y * MathF.Abs(sb.y);
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList().Where(m => m.Running))
            {
                m.Send(message, b);
            }
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList().Where(m => m.Running))
            {
                m.Send(message, a);
            }
        }
    }
}
