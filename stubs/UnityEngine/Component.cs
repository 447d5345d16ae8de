// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and ScriptableObject: the bases
// of the game's scripts and of the other stand-ins' components.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Something attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _on;
        internal bool _started;
        internal bool _startQueued;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject.transform;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName) => _gameObject.SendMessage(methodName);
    }

    /// <summary>
    /// A component that can be switched on and off; switching sends OnEnable/OnDisable.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                EngineHost.Sync(_gameObject);
            }
        }

        public bool isActiveAndEnabled => _on;
    }

    /// <summary>
    /// Base of the game's scripts: lifecycle messages by name and coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield, then on later frames; it stops when this
        /// object is destroyed or deactivated. Refused (null) on an inactive object, as in Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }

    /// <summary>
    /// A data asset that is not attached to an object.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
