using System;

namespace EvneTec.Infra.Util
{
    /// <summary>
    /// A scene reference kept by name, as set in the inspector.
    /// </summary>
    [Serializable]
    public class SceneField
    {
        public string SceneName;

        public SceneField()
        {
        }

        public SceneField(string sceneName)
        {
            SceneName = sceneName;
        }
    }
}
