/*
 * Signs the player into Google Play Games and then links that account to GameSparks. It activates
 * the Play Games platform as Unity's social backend and authenticates the local user. It then
 * sends the server auth code and display name in a GooglePlayConnectRequest. The callback receives
 * true with null on success, or false with the response JSON on failure.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;

namespace EvneTec.ForgingFighters.Authentication
{
    public class GooglePlayAuth : IAuth
    {
        public void Authenticate(Action<bool, string> callback)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .RequestServerAuthCode(false)
                .AddOauthScope("https://www.googleapis.com/auth/games")
                .Build();

            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
            // Activate must come before Social.localUser.Authenticate so that sign-in goes through
            // Google Play Games.
            GooglePlayGames.PlayGamesPlatform.Activate();

            Social.localUser.Authenticate((bool success, string error) =>
            {
                // When Google sign-in fails, the error is only logged and callback is not invoked.
                if (!success)
                {
                    Debug.LogError("Google Auth FAILED " + error);
                    return;
                }

                Debug.Log("Google Auth SUCESS");

                var platform = GooglePlayGames.PlayGamesPlatform.Instance;

                new GooglePlayConnectRequest()
                    .SetCode(platform.GetServerAuthCode())
                    .SetRedirectUri("http://www.gamesparks.com/oauth2callback")
                    .SetDisplayName(platform.GetUserDisplayName())
                    .Send((response) =>
                    {
                        if (!response.HasErrors)
                        {
                            Debug.Log(response.DisplayName + " Logged In!");

                            if (callback != null)
                            {
                                callback(true, null);
                            }
                            return;
                        }

                        Debug.LogError(response.JSONString);
                        if (callback != null)
                        {
                            callback(false, response.JSONString);
                        }

                    });
            });
        }
    }
}
