// Stand-in for Odin Inspector / Odin Serializer: inspector attributes and the Serialized* base classes.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// A ScriptableObject whose fields Odin serializes; here a plain ScriptableObject.
    /// </summary>
    public abstract class SerializedScriptableObject : ScriptableObject
    {
        /// <summary>
        /// Called before the asset is saved (in the editor); nothing saves assets here.
        /// </summary>
        protected virtual void OnBeforeSerialize()
        {
        }
    }

    /// <summary>
    /// A MonoBehaviour whose fields Odin serializes; here a plain MonoBehaviour.
    /// </summary>
    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// Shows a field read-only in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }
}

namespace Sirenix.Serialization
{
    /// <summary>
    /// Marks a member for Odin serialization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute
    {
    }
}
