// Stand-in for the scene data Unity loads into a component before Awake: a blank scene's placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneData
    {
        /// <summary>
        /// Each placeholder's own components are filled in turn, and their placeholders become
        /// children one level deeper. For example, a scene object at depth 0 gets a child at depth
        /// 1, that child gets one at depth 2, and so on. Fill skips any component whose object is
        /// at depth 3.
        /// </summary>
        const int MaxDepth = 3;   // placeholder objects made for placeholders stop here
        /// <summary>
        /// At nesting 5, a [Serializable] field gets no instance and stays null.
        /// </summary>
        const int MaxNesting = 5; // [Serializable] classes inside [Serializable] classes

        static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

        // Gives every null serialized field of the component a blank placeholder; runs once per component.
        public static void Fill(Component c)
        {
            if (c == null || c.filled) return;
            c.filled = true;
            if (c.gameObject.placeholderDepth >= MaxDepth) return;
            FillFields(c, c.gameObject, 0);
        }

        static void FillFields(object target, GameObject owner, int nesting)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                object blank = Blank(f.FieldType, f.Name, owner, nesting);
                if (blank != null) f.SetValue(target, blank);
            }
        }

        static object Blank(Type type, string name, GameObject owner, int nesting)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            // Unity leaves an unassigned GameObject, Component or asset reference null. This stub
            // instead fills it with a new child object, or a new asset named after the field.
            if (type == typeof(GameObject)) return Child(owner, name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (typeof(Transform).IsAssignableFrom(type)) return Child(owner, name).transform;
                if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
                return Child(owner, name).AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
                Object asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            if (nesting < MaxNesting && IsSerializableClass(type))
            {
                object instance = Activator.CreateInstance(type, true);
                FillFields(instance, owner, nesting + 1);
                return instance;
            }
            return null;
        }

        static GameObject Child(GameObject owner, string name)
        {
            GameObject go = new GameObject(name);
            go.placeholderDepth = owner.placeholderDepth + 1;
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        // A plain [Serializable] class of the game or a stand-in (not a system type, delegate or engine object).
        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(type)
                && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        // Public or [SerializeField] instance fields of reference type, declared outside the engine stand-in, base class first.
        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (serialized.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
            {
                List<FieldInfo> declared = new List<FieldInfo>();
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.FieldType.IsValueType) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) declared.Add(f);
                }
                list.InsertRange(0, declared);
            }
            serialized[type] = list;
            return list;
        }
    }
}
