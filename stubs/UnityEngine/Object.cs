// Stand-in for Unity's Object: the base of everything the engine owns; a destroyed object compares equal to null.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;

        int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }


        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        /// <summary>
        /// Unity's Equals treats a destroyed object as equal to null, but this one matches only the
        /// same reference.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        // GameObjects and components clone their whole hierarchy; other objects (assets) are copied field by field.
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go != null || comp != null) return Cloner.Clone(original);
            Object copy = (Object)original.MemberwiseClone();
            copy.id = ++nextId;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj)) Player.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                Transform parent = go.transform.parentTransform;
                if ((object)parent != null) parent.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (comp != null)
            {
                // Unity logs an error when asked to destroy a Transform, but this stub returns
                // silently.
                if (comp is Transform) return; // a transform goes only with its GameObject
                comp.gameObject.components.Remove(comp);
                Release(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) Release(c);
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // Like Unity, a behaviour that has woken gets OnDestroy as it goes.
        static void Release(Component c)
        {
            c.destroyed = true;
            MethodInfo onDestroy = c.awoken && c is MonoBehaviour ? Player.FindMethod(c.GetType(), "OnDestroy", 0) : null;
            if (onDestroy != null) Player.Call(c, onDestroy, null);
        }
    }
}
