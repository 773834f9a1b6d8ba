// Stand-in for Unity's GameObject: a named node of the scene holding a transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each object gets a RectTransform where Unity gives a plain Transform, so
    /// GetComponent&lt;RectTransform&gt;() finds it; it also registers with Player when built.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal int placeholderDepth; // how many blank-scene placeholders deep this object sits
        bool active = true;
        readonly RectTransform rect;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            rect = new RectTransform();
            rect.gameObject = this;
            rect.awoken = true;
            components.Add(rect);
            Player.Register(this);
        }

        public Transform transform { get { return rect; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted here, while Unity rejects a tag that is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string tag) { return this.tag == tag; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active) return false;
                Transform parent = rect.parentTransform;
                return (object)parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            // Unlike Unity, no OnEnable or OnDisable is sent; Player.ActiveChanged only wakes
            // components or stops coroutines and pending Invokes.
            Player.ActiveChanged(this, was);
        }

        // Used while cloning: sets the flag without waking anything.
        internal void SetActiveQuiet(bool value) { active = value; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return rect;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy) Player.Awaken(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null) Player.behaviours.Add(b);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        // Depth first, this object first; inactive objects (and what is under them) are skipped unless asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
            {
                if (c is T) found.Add((T)(object)c);
            }
            foreach (Transform child in go.rect.children) Collect(child.gameObject, includeInactive, found);
        }

        // The first active object with that name, searching the roots in creation order, depth first.
        public static GameObject Find(string name)
        {
            // Unity reads a name containing slashes as a path, but this stub only compares whole
            // names.
            foreach (GameObject root in Player.Roots())
            {
                GameObject hit = FindIn(root, name);
                if (hit != null) return hit;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.rect.children)
            {
                GameObject hit = FindIn(child.gameObject, name);
                if (hit != null) return hit;
            }
            return null;
        }
    }
}
