// Stand-in for UnityEngine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms.ILocalUser):
// the local player signs in on the next frame and always succeeds.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// The player on this device.
    /// </summary>
    public interface ILocalUser
    {
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool, string> callback);
    }

    /// <summary>
    /// A local player who signs in successfully.
    /// </summary>
    internal class LocalUser : ILocalUser
    {
        public string userName => GooglePlayGames.PlayGamesPlatform.LocalPlayerName;

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool, string> callback)
        {
            EngineHost.NextFrame(() =>
            {
                authenticated = true;
                Debug.Log("Social: signed in as " + userName);
                callback?.Invoke(true, null);
            });
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Access to the social platform.
    /// </summary>
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();
    }
}
