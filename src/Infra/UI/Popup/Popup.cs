using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.Infra.UI.Popup
{
    /// <summary>
    /// A window opened with Flipflop.Popup.Show on a copy of its prefab; Close raises OnClose and
    /// destroys it.
    /// </summary>
    public class Popup : MonoBehaviour
    {
        public UnityEvent OnClose = new UnityEvent();

        protected CanvasGroup CanvasGroup => GetComponent<CanvasGroup>();

        /// <summary>
        /// Engine message, on the frame after the popup opened; derived popups fill their content here.
        /// </summary>
        protected virtual void Start()
        {
        }

        /// <summary>
        /// Called once when the popup manager opens the popup, before Start.
        /// </summary>
        protected virtual void DoOpen()
        {
        }

        internal void Open()
        {
            DoOpen();
        }

        public void Close()
        {
            OnClose.Invoke();
            Destroy(gameObject);
        }
    }
}
