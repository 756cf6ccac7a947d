// Stand-in for Unity's object model (Object, GameObject, Component, Transform): a plain
// engine that lets the game's scripts run on Mono. No rendering, physics or sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && (object)c.m_GameObject != null ? c.m_GameObject.name : m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && (object)c.m_GameObject != null)
                    c.m_GameObject.name = value;
                else
                    m_Name = value;
            }
        }

        internal static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        // Unity's "fake null": a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null)
                return false;
            return this == o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public static void Destroy(Object obj) { Engine.DestroyLater(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null, false, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Cloner.Clone(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, null, false, true, position, rotation);
        }

        // The first component of type T on an active scene object, in creation order.
        public static T FindObjectOfType<T>()
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_Components)
                {
                    if (c is T && !c.m_Destroyed)
                        return (T)(object)c;
                }
            }
            return default(T);
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal readonly RectTransform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Prefab;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new RectTransform();
            Attach(m_Transform);
            Engine.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                }
                return true;
            }
        }

        // A prefab (asset) object, or a child of one: never awakened, updated or found.
        internal bool IsAsset
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                {
                    if (t.m_GameObject.m_Prefab)
                        return true;
                }
                return false;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.ActiveChanged(this, wasActive);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add a " + type.Name + " to '" + name + "'");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only m_Type0 is checked and added here; Unity's RequireComponent also carries
                // m_Type1 and m_Type2, and Unity adds those as well.
                if (req.m_Type0 != null && (object)GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Engine.IsLoaded && !IsAsset && activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Active objects only.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> result = new List<T>();
            if (activeInHierarchy)
                Collect(this, result);
            return result.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> result)
        {
            foreach (Component c in go.m_Components)
            {
                if (c is T)
                    result.Add((T)(object)c);
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if (child.m_GameObject.m_ActiveSelf)
                    Collect(child.m_GameObject, result);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableCalled;
        internal int m_AwakeFrame;
        internal Action m_Update, m_FixedUpdate, m_LateUpdate;
        internal bool m_Bound;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
    }

    public enum Space
    {
        Self = 1
    }

    // Positions add up through the parents; parent rotation and scale do not move children.
    public class Transform : Component
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = (object)m_Parent == null ? value : value - m_Parent.position; }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public int childCount { get { return m_Children.Count; } }
        /// <summary>
        /// An index outside the children throws ArgumentOutOfRangeException from the list in this
        /// stub; Unity throws a UnityException instead.
        /// </summary>
        public Transform GetChild(int index) { return m_Children[index]; }
        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (Transform t = p; (object)t != null; t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' cannot become a child of itself or of its own child");
                    return;
                }
            }
            bool wasActive = m_GameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            SetParentInternal(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            Engine.ActiveChanged(m_GameObject, wasActive);
        }

        internal void SetParentInternal(Transform p)
        {
            if ((object)m_Parent != null)
                m_Parent.m_Children.RemoveAll(t => ReferenceEquals(t, this));
            m_Parent = p;
            if ((object)p != null)
                p.m_Children.Add(this);
        }

        public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

        // Space.Self is the only space there is.
        public void Rotate(Vector3 eulers, Space relativeTo) { Rotate(eulers); }
    }

    // Every GameObject's transform is a RectTransform, so UI code finds one on any object.
    public sealed class RectTransform : Transform
    {
    }
}
