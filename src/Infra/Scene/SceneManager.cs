using UnityEngine.Events;

namespace EvneTec.Infra.Scene
{
    /// <summary>
    /// Scene events of the app; SceneUnloaded gets the name of the scene left.
    /// </summary>
    public class SceneManager
    {
        public UnityEvent<string> SceneUnloaded = new UnityEvent<string>();
    }
}
