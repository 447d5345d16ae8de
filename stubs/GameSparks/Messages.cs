// Stand-in for the GameSparks SDK's GameSparks.Api.Messages: server messages, handed to their
// static listener by "@class".
using System;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Api.Messages
{
    /// <summary>
    /// A message the server pushes.
    /// </summary>
    public class GSMessage : GSTypedResponse
    {
        internal static void Dispatch(GSData data)
        {
            switch (data.GetString("@class"))
            {
                case ".AchievementEarnedMessage":
                    AchievementEarnedMessage.Listener?.Invoke(Create<AchievementEarnedMessage>(data));
                    break;
                default:
                    Debug.LogWarning("GS message without listener: " + data.JSON);
                    break;
            }
        }
    }

    /// <summary>
    /// Tells that the player earned an achievement.
    /// </summary>
    public class AchievementEarnedMessage : GSMessage
    {
        public static Action<AchievementEarnedMessage> Listener;

        public string AchievementName => response.GetString("achievementName");
    }
}
