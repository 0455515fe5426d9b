// Stand-in for Unity (not Unity's code): game objects, components and the script life cycle, as
// the game's scripts use them. Unity cannot run here; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            active = value;
            if (value)
                Engine.Wake();
            else
                Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Here no Awake is sent, where Unity calls a new script's Awake at once on an active
        /// object; Awake comes only from the next SetActive(true), and Frame still runs Start and
        /// Update for a script never woken.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // Like Unity's serializer, a script's public strings start empty, never null.
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType == typeof(string) && field.GetValue(component) == null)
                    field.SetValue(component, "");
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Here a coroutine starts even on an inactive object; Unity refuses it and logs an
            // error.
            var coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        int frame;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => Time.frameCount > frame && Time.timeAsDouble + 1e-9 >= until;

        // Runs the routine to its next yield; false once it has ended.
        internal bool Step()
        {
            try
            {
                if (!routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            frame = Time.frameCount;
            until = routine.Current is WaitForSeconds wait ? Time.timeAsDouble + wait.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field here: setting it keeps localPosition, so the world position moves, whereas
        /// Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    /// <summary>
    /// The player loop. The host builds the scenes and calls Frame once per frame: physics and
    /// triggers, Start, Update, coroutines, then visibility.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame()
        {
            Time.frameCount++;
            SceneManagement.SceneManager.Step();
            foreach (var agent in Active<AI.NavMeshAgent>())
                agent.Step();
            Triggers();
            foreach (var script in Active<MonoBehaviour>())
                if (script.enabled && !script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            foreach (var script in Active<MonoBehaviour>())
                if (script.enabled && script.started && script.gameObject.activeInHierarchy)
                    Send(script, "Update");
            foreach (var coroutine in coroutines.ToArray())
                if (coroutines.Contains(coroutine) && coroutine.Ready && !coroutine.Step())
                    coroutines.Remove(coroutine);
            var cameras = Active<Camera>().Where(c => c.enabled).ToList();
            foreach (var renderer in Active<Renderer>())
            {
                bool seen = cameras.Any(c => c.Sees(renderer.transform.position));
                if (seen != renderer.isVisible)
                {
                    renderer.isVisible = seen;
                    Send(renderer.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
            Input.EndFrame();
        }

        // Awake for every script first active in the hierarchy.
        internal static void Wake()
        {
            foreach (var script in Active<MonoBehaviour>())
                if (!script.awoken)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
        }

        internal static void Unload()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
        }

        static T[] Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

        static void Triggers()
        {
            var colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    // Only OnTriggerEnter is ever sent here; Unity also sends OnTriggerStay and
                    // OnTriggerExit.
                    if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                }
            touching = now;
        }

        static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var script in target.GetComponents<MonoBehaviour>())
                Send(script, message, args);
        }

        // Unity calls a script's message by name, public or private, and logs what it throws.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
