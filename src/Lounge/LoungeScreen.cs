using UnityEngine;

namespace EvneTec.ForgingFighters.Lounge
{
    /// <summary>
    /// A screen of the lounge, shown by Enter and hidden by Exit (wired to the lounge's buttons).
    /// </summary>
    public class LoungeScreen : MonoBehaviour
    {
        public virtual void Enter()
        {
            gameObject.SetActive(true);
        }

        public virtual void Exit()
        {
            gameObject.SetActive(false);
        }
    }
}
