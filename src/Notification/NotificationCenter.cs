/*
 * Keeps an on/off flag for each notification type and tells subscribers when a flag is set. Each
 * type owns one Notification record, which holds the flag and a multicast listener. SetActive
 * updates the flag and calls every listener. IsActive lets late subscribers read the current
 * state.
 */
using System;
using System.Collections.Generic;

namespace EvneTec.ForgingFighters.Notification
{
    public class NotificationCenter
    {
        private Dictionary<NotificationType, Notification> _notifications;

        public NotificationCenter()
        {
            // Only Shop and TrainingCenter are registered; any other type makes every method throw
            // KeyNotFoundException.
            _notifications = new Dictionary<NotificationType, Notification>()
            {
                { NotificationType.Shop, new Notification() },
                { NotificationType.TrainingCenter, new Notification() },
            };
        }
        private class Notification
        {
            public bool Active;
            public Action<bool> Listener;
        }
        public void AddListener(NotificationType type, Action<bool> listener)
        {
            _notifications[type].Listener += listener;
        }

        public void RemoveListener(NotificationType type, Action<bool> listener)
        {
            _notifications[type].Listener -= listener;
        }

        /// <summary>
        /// Listeners are called on every call, even when the value has not changed.
        /// </summary>
        public void SetActive(NotificationType type, bool value)
        {
            var n = _notifications[type];
            n.Active = value;
            if (n.Listener != null) n.Listener(value);
        }

        public bool IsActive(NotificationType type)
        {
            return _notifications[type].Active;
        }
    }
}
