// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the life cycle
// that Unity runs them through. It is not the engine: no renderer, no physics, no editor; only what the
// scripts call, working as they expect it to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        string objName;
        public virtual string name { get => objName; set => objName = value; }

        public static implicit operator bool(Object o) => o is not null;
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>A GameObject given typeof(RectTransform) is a UI object, as in Unity.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            all.Add(this);
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) SceneRunner.Activated(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>This object first, then its children depth first; inactive children are passed over.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            SceneRunner.Added(c);
            return c;
        }

        /// <summary>Finds an active object by name, as Unity's GameObject.Find does.</summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        /// <summary>World position: the parents' positions added up (no parent rotation or scale).</summary>
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);

        /// <summary>A direct child by name, or null.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>Offset from the parent's centre; anchors are taken as centred.</summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>The centre on the screen: anchored positions summed up the parents, from the screen centre.</summary>
        public Vector2 ScreenCentre()
        {
            Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
            for (Transform t = this; t != null; t = t.parent)
                if (t is RectTransform r) p += r.anchoredPosition;
            return p;
        }

        internal bool Contains(Vector2 screenPoint)
        {
            Vector2 d = screenPoint - ScreenCentre();
            return Math.Abs(d.x) <= sizeDelta.x / 2 && Math.Abs(d.y) <= sizeDelta.y / 2;
        }
    }

    /// <summary>
    /// What the Unity player does with a scene: Awake at load, Start before a component's first
    /// Update, then Update, the tweens, the Animators and LateUpdate each frame. An exception in a
    /// script is printed and the frame goes on, as Unity logs it.
    /// </summary>
    public static class SceneRunner
    {
        static bool loaded;
        public static readonly List<Exception> errors = new List<Exception>();

        internal static event Action<float> tweenUpdate;

        /// <summary>Forgets the scene: every object, tween and the clock (a new start).</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            loaded = false;
            errors.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            resetting?.Invoke();
        }

        internal static event Action resetting;

        public static void Load()
        {
            loaded = true;
            foreach (var c in Behaviours().ToList()) Awake(c);
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            var list = Behaviours().Where(Running).ToList();
            foreach (var c in list.Where(c => !c.started && Running(c))) { c.started = true; Call(c, "Start"); }
            foreach (var c in list.Where(Running)) Call(c, "Update");
            Guard(() => tweenUpdate?.Invoke(dt));
            foreach (var a in GameObject.all.SelectMany(g => g.components).OfType<Animator>().ToList())
                if (a.enabled && a.gameObject.activeInHierarchy) Guard(() => a.Tick(dt));
            foreach (var c in list.Where(Running)) Call(c, "LateUpdate");
        }

        internal static void Added(Component c)
        {
            if (loaded && c is MonoBehaviour m && c.gameObject.activeInHierarchy) Awake(m);
        }

        internal static void Activated(GameObject g)
        {
            if (!loaded || !g.activeInHierarchy) return;
            foreach (var c in Behaviours().Where(c => !c.awoken && c.gameObject.activeInHierarchy).ToList()) Awake(c);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>();

        static bool Running(MonoBehaviour c) => c.enabled && c.gameObject.activeInHierarchy;

        static void Awake(MonoBehaviour c)
        {
            if (c.awoken || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        static void Call(MonoBehaviour c, string method)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                Guard(() => m.Invoke(c, null));
                return;
            }
        }

        /// <summary>Runs one piece of script; an exception is printed and kept, and the run goes on.</summary>
        public static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException { InnerException: not null } tie) e = tie.InnerException;
                errors.Add(e);
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
                Console.Error.WriteLine(e.StackTrace);
            }
        }
    }
}
