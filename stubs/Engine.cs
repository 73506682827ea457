// Stand-in for the Unity engine (UnityEngine): its object model and its frame loop, with only the
// members the game's scripts and the example host call. It is not Unity; one Frame() call runs one
// frame of fixed length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, kept;

        public static T FindObjectOfType<T>() where T : Object
            => Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static void DontDestroyOnLoad(Object target)
            => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        // As in Unity, naming typeof(RectTransform) gives the object a RectTransform (a UI object).
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            // Unlike Unity, which runs Awake inside AddComponent, this stub only queues the
            // script, and its Awake and Start run at the next Frame.
            if (component is MonoBehaviour script) Engine.fresh.Add(script);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
            => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        internal IEnumerable<GameObject> Tree()
            => new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }

    // Positions are world positions; moving a transform moves its children with it.
    public class Transform : Component, IEnumerable
    {
        Vector3 place;
        Transform above;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => place;
            set
            {
                Vector3 shift = value - place;
                place = value;
                foreach (Transform child in children) child.position = child.position + shift;
            }
        }

        public Transform parent
        {
            get => above;
            set
            {
                above?.children.Remove(this);
                above = value;
                value?.children.Add(this);
            }
        }

        // Moves along the object's own axes (Space.Self), turned by eulerAngles.z.
        public void Translate(Vector3 translation)
        {
            double turn = eulerAngles.z * Math.PI / 180;
            float cos = (float)Math.Cos(turn), sin = (float)Math.Sin(turn);
            position = position + new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    // What the host drives: scenes by build index, frames, Inspector values and the screen.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> started = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(BoxCollider2D, BoxCollider2D), bool> touching = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int activeScene;
        internal static int? sceneToLoad;
        internal static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
            public int frame;
        }

        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        // Starts the world afresh (no objects, no input) with the scene of that index, and runs its
        // first frame, as Unity does before any input is read.
        public static void Open(int buildIndex)
        {
            foreach (GameObject g in objects) g.kept = false;
            Input.keys = new Buttons();
            Rewired.ReInput.players.Clear();
            Time.time = 0;
            frameCount = 0;
            sceneToLoad = null;
            Load(buildIndex);
            Frame();
        }

        public static void Frame()
        {
            List<MonoBehaviour> starting = fresh.ToList();
            fresh.Clear();
            foreach (MonoBehaviour script in starting) Send(script, "Awake");
            foreach (MonoBehaviour script in starting) Send(script, "Start");
            started.AddRange(starting);
            foreach (MonoBehaviour script in started.ToList())
                if (script.enabled && script.gameObject.activeInHierarchy) Send(script, "Update");

            List<Routine> waiting = routines;
            routines = new List<Routine>();
            foreach (Routine r in waiting)
                if (r.frame == frameCount || Time.time < r.wakeAt || Advance(r)) routines.Add(r);

            DG.Tweening.ShortcutExtensions.Step(Time.deltaTime);
            // Contacts are found after Update and only send messages. Nothing pushes solid bodies
            // apart or applies gravity, unlike Unity's physics.
            Contacts();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                Load(index);
            }
            Time.time += Time.deltaTime;
            frameCount++;
            Input.keys.Roll();
            Rewired.ReInput.players.Roll();
        }

        // Sets an Inspector value, private [SerializeField] fields included, as a scene file does.
        public static void Set(object target, string field, object value)
            => (target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new MissingFieldException(target.GetType().Name, field)).SetValue(target, value);

        public static void Show()
        {
            Console.WriteLine("== screen: scene " + activeScene + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
            foreach (GameObject g in Live())
            {
                string line = string.Create(CultureInfo.InvariantCulture, $"  {g.name} ({g.transform.position.x:0.##}, {g.transform.position.y:0.##})");
                SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
                if (sprite != null) line += sprite.enabled ? " sprite shown" : " sprite hidden";
                UI.Text text = g.GetComponent<UI.Text>();
                if (text != null) line += " text \"" + text.text + "\"";
                UI.Dropdown dropdown = g.GetComponent<UI.Dropdown>();
                if (dropdown != null) line += " options [" + string.Join(", ", dropdown.options) + "] value " + dropdown.value;
                AudioSource source = g.GetComponent<AudioSource>();
                if (source != null) line += " volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture);
                Console.WriteLine(line);
            }
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        static void Load(int index)
        {
            // Objects removed here get no OnDisable or OnDestroy message, which Unity sends when a
            // scene unloads.
            foreach (GameObject g in objects) g.destroyed = !g.kept;
            objects.RemoveAll(g => g.destroyed);
            fresh.RemoveAll(s => s.gameObject.destroyed);
            started.RemoveAll(s => s.gameObject.destroyed);
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            touching.Clear();
            activeScene = index;
            scenes[index]();
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            r.wakeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            r.frame = frameCount;
            return true;
        }

        internal static void Send(MonoBehaviour script, string message, object argument = null)
        {
            if (!messages.TryGetValue((script.GetType(), message), out MethodInfo method))
                messages[(script.GetType(), message)] = method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        // Printed as Unity's console shows an exception; the frame goes on.
        internal static void Report(Exception e)
            => Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");

        // Box contacts: trigger messages where either collider is a trigger, else collision messages.
        static void Contacts()
        {
            List<BoxCollider2D> boxes = Live().SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            Dictionary<(BoxCollider2D, BoxCollider2D), bool> now = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Two trigger boxes touch here even if neither object has a Rigidbody2D. Unity
                    // sends no contact messages between colliders that both lack one.
                    if (a.gameObject != b.gameObject && a.Touches(b) && (trigger || (Simulated(a) && Simulated(b))))
                        now[(a, b)] = trigger;
                }
            Dictionary<(BoxCollider2D, BoxCollider2D), bool> before = touching;
            touching = now;
            foreach (KeyValuePair<(BoxCollider2D, BoxCollider2D), bool> pair in now)
            {
                bool was = before.ContainsKey(pair.Key);
                // No OnCollisionStay2D is ever sent, unlike Unity, which repeats it each physics
                // step while solid bodies stay in contact.
                if (pair.Value) Tell(pair.Key, was ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                else if (!was) Tell(pair.Key, "OnCollisionEnter2D");
            }
            foreach (KeyValuePair<(BoxCollider2D, BoxCollider2D), bool> pair in before)
                if (!now.ContainsKey(pair.Key)) Tell(pair.Key, pair.Value ? "OnTriggerExit2D" : "OnCollisionExit2D");
        }

        static bool Simulated(BoxCollider2D box) => box.GetComponent<Rigidbody2D>()?.simulated ?? true;

        static void Tell((BoxCollider2D, BoxCollider2D) pair, string message)
        {
            foreach ((BoxCollider2D to, BoxCollider2D other) in new[] { pair, (pair.Item2, pair.Item1) })
                foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(script, message, message.StartsWith("OnTrigger") ? other : new Collision2D(other.gameObject));
        }
    }
}
