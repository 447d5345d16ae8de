// Stand-in for UnityEngine's Object: names, Unity's null semantics for destroyed objects, and the
// static Instantiate/Destroy/Find helpers.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds. A destroyed object compares equal to null and converts
    /// to false, as in Unity.
    /// </summary>
    public class Object
    {
        private string _name = "";
        internal bool _destroyed;

        public string name
        {
            get { return this is Component c && c._gameObject != null ? c._gameObject.name : _name; }
            set
            {
                if (this is Component c && c._gameObject != null)
                    c._gameObject.name = value;
                else
                    _name = value;
            }
        }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, true, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, true, position, rotation);
        }

        /// <summary>
        /// Destroys the object at the end of the current frame; until then it stays usable.
        /// </summary>
        public static void Destroy(Object obj) => EngineHost.Destroy(obj);

        /// <summary>
        /// Keeps the object's root out of scene unloading.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject._scene = EngineHost.DontDestroyScene;
        }

        /// <summary>
        /// The first component of type T on an active object, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in EngineHost.Components)
            {
                if (c is T t && !c._destroyed && c._gameObject.activeInHierarchy)
                    return t;
            }
            return null;
        }
    }
}
