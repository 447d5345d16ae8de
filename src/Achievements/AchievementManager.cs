using EvneTec.Infra.Core;
using GameSparks.Api.Messages;
using UnityEngine;

namespace EvneTec.ForgingFighters.Achievements
{
    /// <summary>
    /// Shows a popup for each achievement the GameSparks server reports as earned while the
    /// manager lives.
    /// </summary>
    public class AchievementManager : MonoBehaviour
    {
        private void Awake()
        {
            AchievementEarnedMessage.Listener += OnAchievementEarned;
        }

        private void OnDestroy()
        {
            AchievementEarnedMessage.Listener -= OnAchievementEarned;
        }

        private void OnAchievementEarned(AchievementEarnedMessage message)
        {
            Flipflop.Popup.ShowInfo("Achievement Earned: " + message.AchievementName);
        }
    }
}
