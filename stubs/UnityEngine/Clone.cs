// Stand-in for Unity's Instantiate (copying objects the way Unity's serializer does): a plain engine
// that lets the game's scripts run on Mono. No rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject with its child objects and components, or shallow-copies any other
    /// object, then points references inside the copied tree at their copies and places the root by
    /// position or by parent.
    /// </summary>
    static class Cloner
    {
        sealed class ByReference : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays, bool place, Vector3 position, Quaternion rotation)
            where T : Object
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            Component component = original as Component;
            GameObject source = component != null ? component.m_GameObject : original as GameObject;
            if ((object)source == null)
            {
                Object asset = original.ShallowCopy();
                asset.name = original.name + "(Clone)";
                return (T)asset;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(new ByReference());
            List<Component> components = new List<Component>();
            GameObject root = CloneTree(source, map, components);
            root.name = source.name + "(Clone)";
            foreach (Component c in components)
                CopyFields(c, map[c], map, 0);
            Transform t = root.m_Transform;
            if (place)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else if (parent != null)
            {
                Vector3 worldPosition = source.m_Transform.position;
                Quaternion worldRotation = source.m_Transform.rotation;
                t.SetParentInternal(parent);
                if (worldPositionStays)
                {
                    t.position = worldPosition;
                    t.rotation = worldRotation;
                }
            }
            if (Engine.IsLoaded && !root.IsAsset && root.activeInHierarchy)
                Engine.Activate(root);
            return (T)map[original];
        }

        // New objects and components (field initializers run), no messages yet.
        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component> components)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.m_Transform] = copy.m_Transform;
            copy.m_Transform.m_LocalPosition = source.m_Transform.m_LocalPosition;
            copy.m_Transform.m_LocalRotation = source.m_Transform.m_LocalRotation;
            copy.m_Transform.m_LocalScale = source.m_Transform.m_LocalScale;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
                components.Add(c);
            }
            foreach (Transform child in source.m_Transform.m_Children)
                CloneTree(child.m_GameObject, map, components).m_Transform.SetParentInternal(copy.m_Transform);
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        // Public fields and [SerializeField] ones, down the base classes, but not the stand-in's core.
        static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object)
                && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform)
                && t != typeof(RectTransform); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        list.Add(f);
                    }
                }
            }
            return s_Fields[type] = list.ToArray();
        }

        // References into the copied hierarchy move to the copy; lists, arrays and [Serializable]
        // plain classes are copied deeply; anything else is shared.
        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null field of a [Serializable] plain class stays null in this stub, unlike Unity,
            // whose serializer gives the copy a new instance.
            if (value == null)
                return null;
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal || depth > 10)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                // Arrays of rank above one are shallow-copied in this stub, unlike Unity, which
                // does not serialize them, so its copy keeps what the field initializers give.
                if (array.Rank != 1)
                    return array.Clone();
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            // Delegates, non-serializable classes and System types other than List, such as
            // Dictionary, are shared with the copy in this stub, unlike Unity, which does not
            // serialize them and leaves the copy's field initializer values.
            if (typeof(Delegate).IsAssignableFrom(t) || !t.IsSerializable || t.Assembly == typeof(object).Assembly
                || (t.Namespace != null && t.Namespace.StartsWith("System")))
            {
                return value;
            }
            object result = value;
            if (!t.IsValueType)
            {
                bool hasDefaultConstructor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null) != null;
                result = hasDefaultConstructor ? Activator.CreateInstance(t, true) : FormatterServices.GetUninitializedObject(t);
            }
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
