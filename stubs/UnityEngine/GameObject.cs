// Stand-in for UnityEngine's GameObject: a named, activatable holder of components in the
// transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in a scene. It always has a <see cref="Transform"/> as its first component; new
    /// objects are active roots of the scene being built or the active scene.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal string _scene;
        internal bool _hidden;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _scene = EngineHost.CurrentScene;
            var t = new Transform();
            t._gameObject = this;
            _components.Add(t);
            EngineHost.Register(this);
        }

        public Transform transform => (Transform)_components[0];

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform._parent;
                return _activeSelf && (parent == null || parent._gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Sends OnEnable/OnDisable (and Awake on first activation) to this object and its children.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            EngineHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the component (and those its [RequireComponent] asks for); on an active object it
        /// gets Awake and OnEnable at once, unless a scene builder or Instantiate is running.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                    AddComponent(require.m_Type0);
            }
            return Attach(componentType);
        }

        internal Component Attach(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            _components.Add(c);
            EngineHost.Register(c);
            EngineHost.Sync(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T t && !c._destroyed)
                    return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// The first T on this object or below it, depth first.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform._children.Count; i++)
                found = transform._children[i]._gameObject.GetComponentInChildren<T>(includeInactive);
            return found;
        }

        /// <summary>
        /// Calls the method of that name (any access) on every component that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in _components.ToArray())
                received |= EngineHost.Send(c, methodName);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
