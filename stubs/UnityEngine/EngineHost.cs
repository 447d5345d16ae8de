// Stand-in for Unity's player loop: the host's handle on frames, lifecycle messages, prefabs,
// destruction and scene loading.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine for the host: <see cref="Tick"/> plays one frame. Lifecycle messages
    /// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationFocus) are found by
    /// name on any component, private and inherited ones too.
    /// </summary>
    public static partial class EngineHost
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static string ActiveScene;
        private static string _buildingScene;
        private static string _pendingScene;
        private static readonly List<Component> _starts = new List<Component>();
        private static readonly List<Action> _nextFrame = new List<Action>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<GameObject> _deferred = new List<GameObject>();
        private static int _deferDepth;
        private static readonly Dictionary<string, GameObject> _prefabRoots = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static int FrameCount { get; private set; }

        internal static string CurrentScene => _buildingScene ?? ActiveScene;

        /// <summary>
        /// Live root objects of every scene (DontDestroyOnLoad ones too), prefabs left out.
        /// </summary>
        public static GameObject[] Roots => Objects.FindAll(go => go.transform._parent == null && !go._hidden).ToArray();

        /// <summary>
        /// Name of the scene the object's root belongs to ("DontDestroyOnLoad" for kept ones).
        /// </summary>
        public static string SceneOf(GameObject go) => go.transform.root._gameObject._scene;

        /// <summary>
        /// One frame: time, NextFrame actions, Start, Update, coroutines, end of frame, pending
        /// destroys, pending scene load.
        /// </summary>
        public static void Tick(float seconds)
        {
            FrameCount++;
            Time.Advance(seconds);
            while (_starts.Count > 0)
            {
                Component[] starts = _starts.ToArray();
                _starts.Clear();
                foreach (Component c in starts)
                {
                    c._startQueued = false;
                    if (c._destroyed || !c._on || c._started)
                        continue;
                    c._started = true;
                    if (Call(c, "Start", out object result) && result is System.Collections.IEnumerator routine)
                        StartCoroutine(c, routine);
                }
            }
            Action[] actions = _nextFrame.ToArray();
            _nextFrame.Clear();
            foreach (Action action in actions)
                Guard(action);
            foreach (Component c in Components.ToArray())
            {
                if (c._on && c._started && !c._destroyed)
                    Send(c, "Update");
            }
            ResumeCoroutines(false);
            ResumeCoroutines(true);
            while (_toDestroy.Count > 0)
            {
                Object[] doomed = _toDestroy.ToArray();
                _toDestroy.Clear();
                foreach (Object o in doomed)
                    DestroyNow(o);
            }
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                DoLoadScene(scene);
            }
        }

        /// <summary>
        /// Frames of 1/Application.targetFrameRate (30 when unset) until the time has passed.
        /// </summary>
        public static void RunFor(float seconds)
        {
            double elapsed = 0;
            while (elapsed < seconds - 1e-6)
            {
                float frame = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
                Tick(frame);
                elapsed += frame;
            }
        }

        /// <summary>
        /// Destroys every object and clears frames, time, queues and pending loads; registered
        /// scene builders and loaded asset bundles stay; PlayerPrefs is read again from its file.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform._parent == null)
                    DestroyNow(go);
            }
            Objects.Clear();
            Components.Clear();
            _starts.Clear();
            _nextFrame.Clear();
            _toDestroy.Clear();
            _deferred.Clear();
            _deferDepth = 0;
            _prefabRoots.Clear();
            _coroutines.Clear();
            ActiveScene = _buildingScene = _pendingScene = null;
            FrameCount = 0;
            Time.Reset();
            Application.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// Runs the action at the start of the next frame.
        /// </summary>
        public static void NextFrame(Action action) => _nextFrame.Add(action);

        /// <summary>
        /// A new object under an inactive root, so its components never wake; made during a scene
        /// builder it goes with that scene, else it is kept until Reset.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            string scene = _buildingScene ?? DontDestroyScene;
            GameObject root;
            if (!_prefabRoots.TryGetValue(scene, out root) || root == null)
            {
                root = new GameObject("Prefabs") { _activeSelf = false, _hidden = true, _scene = scene };
                _prefabRoots[scene] = root;
            }
            var prefab = new GameObject(name);
            prefab.transform.SetParent(root.transform, false);
            return prefab;
        }

        /// <summary>
        /// Sends OnApplicationFocus(focus) to the components of active objects.
        /// </summary>
        public static void ApplicationFocus(bool focus)
        {
            foreach (Component c in Components.ToArray())
            {
                if (!c._destroyed && c._gameObject.activeInHierarchy)
                    Send(c, "OnApplicationFocus", focus);
            }
        }

        internal static void Register(GameObject go) => Objects.Add(go);

        internal static void Register(Component c) => Components.Add(c);

        internal static void BeginDefer() => _deferDepth++;

        internal static void EndDefer()
        {
            if (--_deferDepth > 0)
                return;
            GameObject[] deferred = _deferred.ToArray();
            _deferred.Clear();
            foreach (GameObject go in deferred)
                Sync(go);
        }

        /// <summary>
        /// Brings the messages of the object and its children in line with their state: Awake on
        /// first activation, OnEnable/OnDisable on change (queuing Start), coroutines stopped when
        /// inactive.
        /// </summary>
        internal static void Sync(GameObject go)
        {
            if (_deferDepth > 0)
            {
                _deferred.Add(go);
                return;
            }
            if (go._destroyed)
                return;
            foreach (Component c in go._components.ToArray())
                Sync(c);
            foreach (Transform child in go.transform._children.ToArray())
                Sync(child._gameObject);
        }

        private static void Sync(Component c)
        {
            GameObject go = c._gameObject;
            if (c._destroyed)
                return;
            if (!go.activeInHierarchy)
            {
                StopCoroutines(c);
                if (c._on)
                {
                    c._on = false;
                    Send(c, "OnDisable");
                }
                return;
            }
            if (!c._awoken)
            {
                c._awoken = true;
                Send(c, "Awake");
            }
            bool on = !c._destroyed && go.activeInHierarchy && (!(c is Behaviour b) || b._enabled);
            if (on && !c._on)
            {
                c._on = true;
                if (!c._started && !c._startQueued)
                {
                    c._startQueued = true;
                    _starts.Add(c);
                }
                Send(c, "OnEnable");
            }
            else if (!on && c._on)
            {
                c._on = false;
                Send(c, "OnDisable");
            }
        }

        internal static bool Send(Component c, string method, params object[] args) => Call(c, method, out _, args);

        /// <summary>
        /// Calls the most derived method of that name and parameter count; an exception it throws
        /// is logged, as Unity does.
        /// </summary>
        private static bool Call(Component c, string name, out object result, params object[] args)
        {
            result = null;
            Type type = c.GetType();
            MethodInfo method;
            if (!_methods.TryGetValue((type, name, args.Length), out method))
            {
                for (Type t = type; method == null && t != typeof(Object); t = t.BaseType)
                {
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                _methods[(type, name, args.Length)] = method;
            }
            if (method == null)
                return false;
            try
            {
                result = method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !_toDestroy.Contains(o))
                _toDestroy.Add(o);
        }

        /// <summary>
        /// OnDisable to every enabled component below, then OnDestroy to every awoken one; the
        /// objects then compare equal to null.
        /// </summary>
        private static void DestroyNow(Object o)
        {
            if (o == null)
                return;
            if (o is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
                return;
            }
            var objects = new List<GameObject>();
            var components = new List<Component>();
            if (o is GameObject go)
            {
                Collect(go, objects);
                objects.ForEach(g => components.AddRange(g._components));
                go.transform._parent?._children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                components.Add(c);
                c._gameObject._components.Remove(c);
            }
            o._destroyed = !(o is Component || o is GameObject);
            foreach (Component c in components)
            {
                StopCoroutines(c);
                if (c._on)
                {
                    c._on = false;
                    Send(c, "OnDisable");
                }
            }
            foreach (Component c in components)
            {
                // A child moved out of the hierarchy by an OnDestroy before it (e.g. back to a kept
                // pool) is spared and enabled again.
                if (o is GameObject root && !Under(c._gameObject, root))
                {
                    c._on = (!(c is Behaviour b) || b._enabled) && c._gameObject.activeInHierarchy;
                    if (c._on)
                        Send(c, "OnEnable");
                    continue;
                }
                if (c._awoken)
                    Send(c, "OnDestroy");
                c._destroyed = true;
                Components.Remove(c);
            }
            foreach (GameObject g in objects)
            {
                if (o is GameObject root && !Under(g, root))
                    continue;
                g._destroyed = true;
                Objects.Remove(g);
            }
        }

        private static bool Under(GameObject g, GameObject root)
        {
            for (Transform t = g.transform; !ReferenceEquals(t, null); t = t._parent)
            {
                if (ReferenceEquals(t, root.transform))
                    return true;
            }
            return false;
        }

        private static void Collect(GameObject go, List<GameObject> objects)
        {
            objects.Add(go);
            foreach (Transform child in go.transform._children)
                Collect(child._gameObject, objects);
        }

        internal static void LoadScene(string name)
        {
            if (!Builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            _pendingScene = name;
        }

        private static void DoLoadScene(string name)
        {
            string old = ActiveScene;
            if (old != null)
            {
                foreach (GameObject go in Objects.ToArray())
                {
                    if (go.transform._parent == null && go._scene == old)
                        DestroyNow(go);
                }
            }
            ActiveScene = name;
            if (old != null)
                SceneManager.RaiseUnloaded(old);
            _buildingScene = name;
            BeginDefer();
            try
            {
                Guard(Builders[name]);
            }
            finally
            {
                _buildingScene = null;
                EndDefer();
            }
        }
    }
}
