// Stand-in for Unity's Instantiate of a GameObject: deep-clones a hierarchy and remaps references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clones a GameObject hierarchy in two passes. Build creates each object and a blank component
    /// for each original, records every original-to-copy pair in one map, and keeps the root
    /// inactive. Clone then copies component fields through Remap, which swaps references into the
    /// hierarchy for their copies, and activates the root last.
    /// </summary>
    internal static class Cloner
    {
        const int MaxNesting = 10;
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Clones the object (or the component's object) with its children as a new root; returns the counterpart.
        internal static Object Clone(Object original)
        {
            Component comp = original as Component;
            GameObject source = comp != null ? comp.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Build(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                Component to = (Component)pair.Value;
                // Unlike Unity, which copies only serialized fields and leaves private
                // unserialized ones at their defaults in the clone, this copies every instance
                // field, private ones included.
                foreach (FieldInfo f in Fields(from.GetType(), true)) f.SetValue(to, Remap(f.GetValue(from), map, 0));
                to.filled = from.filled;
                if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            }
            copy.SetActive(source.activeSelf); // wakes the clone if it is active
            return map[original];
        }

        // New objects and blank components, linked up without waking anything (the root stays inactive meanwhile).
        static GameObject Build(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.SetActiveQuiet((object)parent != null && source.activeSelf);
            go.tag = source.tag;
            go.placeholderDepth = source.placeholderDepth;
            map[source] = go;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            to.anchorMax = from.anchorMax;
            if ((object)parent != null)
            {
                to.parentTransform = parent;
                parent.children.Add(to);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) Build(child.gameObject, to, map);
            return go;
        }

        // Objects inside the hierarchy become their clones; arrays, lists and [Serializable] instances are copied.
        static object Remap(object value, Dictionary<Object, Object> map, int nesting)
        {
            if (value == null) return null;
            Object obj = value as Object;
            if ((object)obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array array = (Array)((Array)value).Clone();
                if (array.Rank == 1 && !type.GetElementType().IsValueType)
                {
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map, nesting), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Remap(item, map, nesting));
                return list;
            }
            if (nesting < MaxNesting && SceneData.IsSerializableClass(type))
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in Fields(type, false)) f.SetValue(copy, Remap(f.GetValue(value), map, nesting + 1));
                return copy;
            }
            return value;
        }

        // Every instance field, private and inherited, up to the engine's Component classes (or object).
        static List<FieldInfo> Fields(Type type, bool component)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (component && (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component))) break;
                list.AddRange(t.GetFields(flags));
            }
            fieldCache[type] = list;
            return list;
        }
    }
}
