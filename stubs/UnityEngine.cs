// Plain stand-in for the Unity engine: a scene of GameObjects, a frame loop and the members that the
// game's scripts and the start call. Not Unity; 2D only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.localPosition, original.transform.localRotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject copy = original.Clone(parent);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Sync();
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0) => Engine.After(t, obj.Kill);

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Sync();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Sync();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default;
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        // Brings each behaviour of this object and its children into play or out of it:
        // Awake once, then OnEnable, or OnDisable.
        internal void Sync()
        {
            bool play = activeInHierarchy;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.inPlay == play)
                    continue;
                b.inPlay = play;
                if (play && !b.awake)
                {
                    b.awake = true;
                    b.Call("Awake");
                }
                b.Call(play ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Sync();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component c in components)
            {
                // A component is copied field by field here, so references to objects inside the
                // original hierarchy still point at the original's objects; Unity's Instantiate
                // points them at the matching objects in the copy.
                Component k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour b)
                    b.inPlay = b.awake = b.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void Kill()
        {
            // No OnDestroy is called here; Unity calls OnDisable and then OnDestroy on each
            // behaviour.
            SetActive(false);
            transform.parent = null;
            MarkDestroyed();
        }

        void MarkDestroyed()
        {
            destroyed = transform.destroyed = true;
            Engine.objects.Remove(this);
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.MarkDestroyed());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => _parent;
            // Here the local position is kept, so the world position moves with the new parent;
            // Unity's parent setter keeps the world position.
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                gameObject.Sync();
            }
        }

        public Vector3 position
        {
            // The parent's scale is not applied here, unlike Unity, whose world position includes
            // it.
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Euler(0, 0, -parent.rotation.angle) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Euler(0, 0, value.angle - parent.rotation.angle) : value;
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Transform GetChild(int index) => children[index];

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool inPlay, awake, started;

        internal object Call(string method) => GetType().GetMethod(method, Flags, null, Type.EmptyTypes, null)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine) => new Engine.Routine(this, routine).Step();

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

        public void Invoke(string methodName, float time) => Engine.After(time, () =>
        {
            if (this)
                Call(methodName);
        });
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The frame loop that Unity's player would run; the start calls Frame.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(float time, Action action)> timers = new List<(float, Action)>();
        static int frame;

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            timers.Clear();
            InputSystem.InputAction.enabled.Clear();
            InputSystem.InputDevice.all.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Random.rng = new System.Random(0);
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
                if (b.inPlay)
                {
                    b.started = true;
                    b.Call("Start");
                }
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per frame with the frame's time here, whereas Unity runs
                // it at a fixed step, zero or several times per frame.
                Each(live, "FixedUpdate");
                // Bodies only move at their velocity here, with no gravity or collision, unlike
                // Unity's 2D physics, which applies gravity to dynamic bodies by default.
                foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
                    rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            }
            Each(live, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.frame != frame && Time.time >= r.until)
                    r.Step();
            foreach (var t in timers.ToArray())
                if (t.time <= Time.time)
                {
                    timers.Remove(t);
                    t.action();
                }
        }

        static void Each(MonoBehaviour[] live, string method)
        {
            foreach (MonoBehaviour b in live)
                if (b.inPlay)
                    b.Call(method);
        }

        internal static void After(float seconds, Action action) => timers.Add((Time.time + seconds, action));

        // A coroutine: a yielded IEnumerator runs to its end before the one that yielded it goes on.
        internal class Routine
        {
            readonly MonoBehaviour owner;
            readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal float until;
            internal int frame;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                stack.Push(body);
                routines.Add(this);
            }

            internal void Step()
            {
                frame = Engine.frame;
                while (owner.inPlay && stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                        stack.Pop();
                    else if (top.Current is IEnumerator inner)
                        stack.Push(inner);
                    else
                    {
                        until = top.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                        return;
                    }
                }
                routines.Remove(this);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here, unlike Unity, which reports the real screen or window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random(0);
        public static float value => (float)rng.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Mathf
    {
        public static float Log(float f) => MathF.Log(f);
        public static float Min(float a, float b) => MathF.Min(a, b);
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Animator : Component
    {
        public int triggers;

        /// <summary>
        /// string.GetHashCode can differ between runs of a .NET process, whereas Unity's hash of a
        /// name is the same each time.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        /// <summary>
        /// The id is ignored and only a count kept here; Unity sets the named trigger parameter for
        /// its state machine.
        /// </summary>
        public void SetTrigger(int id) => triggers++;
    }

    public class ParticleSystem : Component
    {
        public int plays;

        /// <summary>
        /// Only counted here; Unity starts emitting particles.
        /// </summary>
        public void Play() => plays++;
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
            return transform.position + new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
        }
    }
}
