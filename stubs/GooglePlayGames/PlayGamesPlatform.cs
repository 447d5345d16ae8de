// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): a local player who
// always signs in, with a server auth code when the configuration asks for one.
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Sign-in options.
    /// </summary>
    public struct PlayGamesClientConfiguration
    {
        public bool IsRequestingAuthCode { get; private set; }

        /// <summary>
        /// Builds a configuration.
        /// </summary>
        public class Builder
        {
            private bool _requestAuthCode;

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                _requestAuthCode = true;
                return this;
            }

            /// <summary>
            /// The local player grants every scope; nothing is kept.
            /// </summary>
            public Builder AddOauthScope(string scope)
            {
                return this;
            }

            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { IsRequestingAuthCode = _requestAuthCode };
        }
    }
}

namespace GooglePlayGames
{
    /// <summary>
    /// The platform; once activated, Social.localUser signs in through it.
    /// </summary>
    public class PlayGamesPlatform
    {
        /// <summary>
        /// The local player's name.
        /// </summary>
        public const string LocalPlayerName = "Local Player";

        private readonly PlayGamesClientConfiguration _configuration;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            _configuration = configuration;
        }

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
            {
                Instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
            }
            Debug.Log("PlayGamesPlatform activated");
            return Instance;
        }

        public string GetServerAuthCode() => _configuration.IsRequestingAuthCode && Social.localUser.authenticated ? "local-server-auth-code" : null;

        public string GetUserDisplayName() => Social.localUser.authenticated ? Social.localUser.userName : string.Empty;
    }
}
