// Stand-in of the Unity engine's objects: one scene list of GameObjects with their components.
// Not the engine: no rendering, no scene loading, no hierarchy activation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) => o != null;

        // A copy with its components; prefabs are built inactive so they never wake, and the copy is switched on.
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.SetActive(false);
            foreach (var c in source.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = false;
                clone.started = false;
                copy.components.Add(clone);
            }
            copy.SetActive(true);
            return copy as T;
        }

        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            scene.Add(this);
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeSelf && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf)
            {
                c.Wake();
                c.Message("OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var c in components.ToList())
            {
                if (value) c.Wake();
                c.Message(value ? "OnEnable" : "OnDisable");
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToList()) c.Message(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Message("Awake");
        }

        // Calls the named method, as the engine finds messages, with the value where it takes one.
        internal void Message(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (method == null) return;
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];

        // Lays a new child out under p; nothing here moves a child twice.
        public void SetParent(Transform p) => p.children.Add(this);
    }
}
