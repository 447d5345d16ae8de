using EvneTec.Infra.UI.Popup;

namespace EvneTec.Infra.Core
{
    /// <summary>
    /// Opens copies of popup prefabs on Flipflop's popup layer.
    /// </summary>
    public class PopupManager
    {
        private readonly Flipflop _flipflop;

        public PopupManager(Flipflop flipflop)
        {
            _flipflop = flipflop;
        }

        public T Show<T>(T prefab) where T : Popup
        {
            T popup = UnityEngine.Object.Instantiate(prefab, _flipflop.PopupLayer);
            popup.Open();
            return popup;
        }

        public InfoPopup ShowInfo(string message, string title = null)
        {
            InfoPopup popup = Show(_flipflop.InfoPopupPrefab);
            popup.SetText(message, title);
            return popup;
        }

        /// <summary>
        /// Errors use the info popup too.
        /// </summary>
        public InfoPopup ShowError(string message, string title = null)
        {
            return ShowInfo(message, title);
        }
    }
}
