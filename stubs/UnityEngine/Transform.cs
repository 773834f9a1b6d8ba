// Stand-in for Unity's Transform: position, rotation and scale relative to a parent, and the child list.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return (object)parentTransform == null ? localPosition : parentTransform.ToWorld(localPosition); }
            set { localPosition = (object)parentTransform == null ? value : parentTransform.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = (object)parentTransform == null ? value : Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if ((object)parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = parent;
            if ((object)parent != null) parent.children.Add(this);
            // Only world position and rotation are kept. localScale is left as it was, while Unity
            // also adjusts the scale to keep the world scale.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            Player.ActiveChanged(gameObject, was);
        }

        // A point in this transform's space, expressed in world space (and back).
        Vector3 ToWorld(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Scale(localScale, p);
            return (object)parentTransform == null ? v : parentTransform.ToWorld(v);
        }

        Vector3 ToLocal(Vector3 world)
        {
            Vector3 v = (object)parentTransform == null ? world : parentTransform.ToLocal(world);
            Vector3 s = localScale;
            Vector3 r = Inverse(localRotation) * (v - localPosition);
            return new Vector3(s.x == 0f ? 0f : r.x / s.x, s.y == 0f ? 0f : r.y / s.y, s.z == 0f ? 0f : r.z / s.z);
        }

        static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
    }
}
