// A stand-in for the Unity engine: its objects, components and transforms, doing only the plain work
// that the scripts in src/ call. Nothing here is the engine's own code.
using System;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = (GameObject)original;
            // Unlike Unity, which clones the whole hierarchy, only the top object's components are
            // copied here, each by a shallow copy, and no children come along.
            GameObject copy = new GameObject(source.name, parent, true);
            copy.transform.position = parent.position;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    copy.Attach((Component)c.MemberwiseClone());
                }
            }
            copy.AwakeAll();
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            Host.destroying.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject obj)
        {
            obj.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool activeSelf = true;

        public Transform transform { get; }

        internal GameObject(string name, Transform parent, bool inScene)
        {
            this.name = name;
            transform = Attach(new Transform());
            transform.parent = parent;
            if (parent != null)
            {
                parent.children.Add(transform);
            }
            if (inScene)
            {
                Host.objects.Add(this);
            }
        }

        /// <summary>
        /// Active when it and all its parents are. Becoming active wakes the components that have
        /// not woken yet.
        /// </summary>
        public bool active
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
            set
            {
                activeSelf = value;
                AwakeAll();
            }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(o => o.name == name && o.active);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = Attach(Inspect(new T()));
            AwakeAll();
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            c.awoken = false;
            c.started = false;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// The inspector's defaults: a public array or event field is never null.
        /// </summary>
        internal static T Inspect<T>(T c) where T : Component
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                if (f.FieldType.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
                else if (typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
            return c;
        }

        internal void AwakeAll()
        {
            if (!active)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Host.Call(c, "Awake");
                }
            }
            foreach (Transform t in transform.children.ToArray())
            {
                t.gameObject.AwakeAll();
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// position is a plain field, not worked out from the parent, so moving a parent leaves its
        /// children where they were, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Unity's Transform.Find also follows paths such as "a/b"; this one looks only at direct
        /// children by exact name.
        /// </summary>
        public Transform Find(string name)
        {
            return children.Find(c => c.name == name);
        }
    }
}
