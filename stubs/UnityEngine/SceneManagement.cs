// Stand-in for UnityEngine.SceneManagement's SceneManager: scenes are builders the host
// registers by name.
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads one scene at a time. LoadScene runs at the end of the frame: the old scene's objects
    /// (all but DontDestroyOnLoad ones) are destroyed, <see cref="sceneUnloaded"/> is raised with
    /// its name, the builder runs, then the new objects get Awake/OnEnable.
    /// </summary>
    public static class SceneManager
    {
        public static event Action<string> sceneUnloaded;

        public static string ActiveScene => EngineHost.ActiveScene;

        /// <summary>
        /// Host: the code that makes the scene's objects, as the editor's scene file would.
        /// </summary>
        public static void Register(string name, Action build) => EngineHost.Builders[name] = build;

        public static void LoadScene(string name) => EngineHost.LoadScene(name);

        internal static void RaiseUnloaded(string name) => sceneUnloaded?.Invoke(name);
    }
}
