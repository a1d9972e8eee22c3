// Stand-in for Unity's GameObject, Component, Behaviour and Transform (the engine is not here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string sceneName;
        internal bool keep, hidden;
        bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            sceneName = Engine.activeScene;
            Engine.objects.Add(this);
            AddComponent(typeof(Transform));
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { Transform p = transform.parent; return active && (p == null || p.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, turning the object on or off sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) Engine.StopCoroutinesUnder(transform);
            if (!was && activeInHierarchy && !Engine.building) Engine.RunAwakes(transform);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Component.nextOwner = this;
            Component c = (Component)Activator.CreateInstance(type, true);
            Component.nextOwner = null;
            c.gameObject = this;
            FillSerialized(c);
            components.Add(c);
            // On an active object, Unity runs Awake inside AddComponent before it returns; here
            // the behaviour is only queued, and Awake comes at the next RunAwakes, from a Frame, a
            // scene load or an activation.
            if (c is MonoBehaviour mb) Engine.Added(mb);
            return c;
        }
    }

    public class Component : Object
    {
        [ThreadStatic] internal static GameObject nextOwner;
        GameObject owner;
        protected Component() { owner = nextOwner; }

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain flag; unlike Unity, setting it sends no OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    // Position is parent's position plus local; rotation and scale are data only.
    public class Transform : Component
    {
        Transform parentT;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
            if (was && !gameObject.activeInHierarchy) Engine.StopCoroutinesUnder(this);
        }

        // A direct child by name, or a path "a/b" through children.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentT) if (t == other) return true;
            return false;
        }

        internal void Detach() { if (parentT != null) parentT.children.Remove(this); parentT = null; }
        internal List<Transform> Children { get { return children; } }
    }
}
