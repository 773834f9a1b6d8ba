// Stand-in for Unity's script attributes: ExecuteInEditMode, RequireComponent, HideInInspector, SerializeField.
using System;

namespace UnityEngine
{
    // Marks a script that also runs in the editor; there is no editor here.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    // AddComponent first adds the component named here when the object lacks it.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    // Hides a serialized field from the inspector; it is still serialized (and filled by SceneData).
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    // Serializes a non-public field, so scene data (SceneData.Fill) reaches it.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
