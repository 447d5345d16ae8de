/*
 * Shows or hides a notification icon for one type and keeps it in step with NotificationCenter. On
 * Start it applies the current flag and subscribes, and on destroy it unsubscribes. TurnOff clears
 * the flag, so every component of that type hides its icon through its listener.
 */
using EvneTec.Infra.Core;
using EvneTec.ForgingFighters.Core;
using UnityEngine;
using UI = UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace EvneTec.ForgingFighters.Notification.UI
{
    public class NotificationComponent : MonoBehaviour
    {
        public NotificationType Type;
        public Transform Icon;
        public AudioClip Sound;

        void Start()
        {
            var notification = Game.Instance.Notification;
            // The flag is applied before subscribing, so a flag set before this object existed is
            // still shown.
            ShowIcon(notification.IsActive(Type));
            notification.AddListener(Type, ShowIcon);
        }

        void OnDestroy()
        {
            Game.Instance.Notification.RemoveListener(Type, ShowIcon);
        }

        void ShowIcon(bool show)
        {
            // The sound plays only when a hidden icon becomes visible, not on repeated true calls.
            if (show && !Icon.gameObject.activeSelf && Sound != null)
            {
                Flipflop.SoundEffects.Play(Sound);
            }
            Icon.gameObject.SetActive(show);
        }

        public void TurnOff()
        {
            // Skips the call when the icon is already hidden, so listeners are not notified again.
            if (Icon.gameObject.activeSelf)
            {
                Game.Instance.Notification.SetActive(Type, false);
            }
        }
    }
}
