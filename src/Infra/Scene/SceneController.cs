using EvneTec.Infra.Core;
using UnityEngine;

namespace EvneTec.Infra.Scene
{
    /// <summary>
    /// Base of a scene's main component, which tells the app when the scene is ready to be seen.
    /// </summary>
    public class SceneController : MonoBehaviour
    {
        /// <summary>
        /// Hides the loading screen that LoadScene may have shown.
        /// </summary>
        protected void Ready()
        {
            if (Flipflop.Instance)
            {
                Flipflop.Instance.SceneReady();
            }
        }
    }
}
