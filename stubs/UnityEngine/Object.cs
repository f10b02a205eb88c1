// Stand-in for the Unity engine, which can't be had here: objects, components, transforms and the
// inspector attributes, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Here destruction happens at once, and a destroyed component stays in its object's list
        /// with only its flag set; Unity delays destruction until after the current Update loop and
        /// removes a destroyed component from its object.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                foreach (GameObject x in Engine.Tree(g, false).ToList())
                {
                    x.destroyed = true;
                    Engine.objects.Remove(x);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            o.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original, null, original.transform.position, original.transform.eulerAngles);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, position, rotation.euler);
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent, parent.position + original.transform.position, original.transform.eulerAngles);

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>Awake runs on the components of every object that this call makes active in the hierarchy for the first time.</summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Engine.Awaken(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy)
            {
                Engine.Awaken(this);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        /// <summary>Calls the method of that name, public or private, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Engine.Tree(gameObject, true).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Inactive objects are searched too here, while Unity's call without arguments returns
        /// only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it runs no OnEnable or OnDisable as Unity's property
        /// does.
        /// </summary>
        public bool enabled = true;

        /// <summary>The engine's work for this component in each frame.</summary>
        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopAllCoroutines(this);

        internal override void Tick()
        {
            if (started)
            {
                Engine.Send(this, "Update");
            }
        }
    }

    /// <summary>Holds the world position as an offset from the parent, so children move with it.</summary>
    public class Transform : Component
    {
        Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => parent_ == null ? localPosition : parent_.position + localPosition;
            set => localPosition = parent_ == null ? value : value - parent_.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parent_;
            set
            {
                Vector3 world = position;
                parent_?.children.Remove(this);
                parent_ = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Moves along world axes here and ignores the object's rotation; Unity's Translate with
        /// three floats moves along the object's own axes by default.
        /// </summary>
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}
