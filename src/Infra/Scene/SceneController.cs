using UnityEngine;

namespace EvneTec.Infra.Scene
{
    /// <summary>
    /// Base of a scene's main component, which tells the app when the scene is ready to be seen.
    /// </summary>
    public class SceneController : MonoBehaviour
    {
        /// <summary>
        /// The scene is ready to be seen; no loading screen waits for it here.
        /// </summary>
        protected void Ready()
        {
        }
    }
}
