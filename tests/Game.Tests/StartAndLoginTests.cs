using System.IO;
using System.Linq;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    public class StartAndLoginTests : JobTests
    {
        [Fact]
        public void StartWithoutServerLoadsOptionsAndLoginAndShowsTimeout()
        {
            // A stored music option of 1 is expected to mute: MusicMuted becomes true and the
            // mixer's master volume reads -80.
            PlayerPrefs.SetInt(LocalOptions.MusicOptionKey, 1);

            // The settings path given does not exist and no server is reached. No request key is
            // recorded, and the Login scene shows the timeout message.
            Host.Start(false, Path.Combine(Application.persistentDataPath, "missing.json"));
            string screen = Run("show");

            Assert.Equal("Login", SceneManager.ActiveScene);
            Assert.Contains("Message \"Server could not be reached.\"", screen);
            Assert.False(Spark.Ready);
            Assert.Empty(Keys);
            Assert.True(Game.Instance.LocalOptions.MusicMuted);
            Assert.True(Game.Instance.LocalOptions.Music.GetFloat(LocalOptions.MasterVolume, out float volume) && volume == -80f);
        }

        [Fact]
        public void LoginReachesLoungeAndCachesGameProperties()
        {
            Start(false);

            Assert.True(Spark.Ready);
            // Login runs in this order: Google Play connect with the local auth code, then account
            // details, game properties and fighter data.
            Assert.Equal(new[] { ".GooglePlayConnectRequest", ".AccountDetailsRequest", "GAME_PROPERTIES", "FIGHTER_DATA" }, Keys.Take(4));
            Assert.Equal("local-server-auth-code", (string)Sent(".GooglePlayConnectRequest")["code"]);
            Assert.Equal("Lounge", SceneManager.ActiveScene);
            // The price comes from the game properties answer, which is also kept for the next
            // start.
            Assert.Equal(500, Game.Instance.Properties.Model.VirtualGoods.IAPs[0].GoldPrice);

            // A second start in the same test reuses the kept properties: GAME_PROPERTIES is not
            // requested, yet the first IAP still has its name.
            Start(false);

            Assert.Equal("Lounge", SceneManager.ActiveScene);
            Assert.DoesNotContain("GAME_PROPERTIES", Keys);
            Assert.Equal("Pouch of coins", Game.Instance.Properties.Model.VirtualGoods.IAPs[0].Name);
        }

        [Fact]
        public void FailedLoginStepShowsErrorAndKeepsItsState()
        {
            // An error answer with code 2 for game properties stops on the Login scene. The step's
            // state text stays, and the code is appended to the message.
            Start(false, "GAME_PROPERTIES {\"error\":{\"code\":2}}");
            string screen = Run("show");

            Assert.Equal("Login", SceneManager.ActiveScene);
            Assert.Contains("State \"setting up stuff\"", screen);
            Assert.Contains("Message \"Something is really wrong!\\nERROR_CODE: 2\"", screen);
        }

        [Fact]
        public void OldClientVersionOffersTheDownloadAndExits()
        {
            // An account answer whose clientVersion is 1.1.0 offers a download before game
            // properties are asked for.
            Start(false, ".AccountDetailsRequest {\"displayName\":\"Local Player\",\"userId\":\"u\",\"virtualGoods\":{},\"scriptData\":{\"versions\":{\"version\":1,\"clientVersion\":\"1.1.0\"}}}");
            string screen = Run("show");

            Assert.Contains("Message \"A new version is available for download: <b>1.1.0</b>\"", screen);
            Assert.Contains("OK [button] \"Download it\"", screen);
            Assert.DoesNotContain("GAME_PROPERTIES", Keys);

            // Clicking OK opens the store page and finishes the host.
            string output = Run("click OK");

            Assert.Contains("Application.OpenURL market://details?id=com.example.game", output);
            Assert.True(Host.Finished);
        }

        [Fact]
        public void DebugLoginSavesCredentialsAndRegisters()
        {
            // A debug start shows the DebugLogin scene with typed fields. The credentials of a
            // successful login are saved and filled in on the next debug start.
            Start(true);
            Run("type Username bob", "type Password secret", "click Login");

            Assert.Equal("bob", (string)Sent(".AuthenticationRequest")["userName"]);
            Assert.Equal("secret", (string)Sent(".AuthenticationRequest")["password"]);
            Assert.Equal("Lounge", SceneManager.ActiveScene);

            Start(true);
            string screen = Run("show");

            Assert.Contains("Username [input \"bob\"]", screen);
            Assert.Contains("Password [input \"secret\"]", screen);

            // Creating an account sends the new name with the fixed password 123456 and then logs
            // in as that user. Registration, authentication and account details are therefore the
            // first three requests.
            Run("click Register", "type NewUsername carol", "click Create");

            Assert.Equal("carol", (string)Sent(".RegistrationRequest")["userName"]);
            Assert.Equal("123456", (string)Sent(".RegistrationRequest")["password"]);
            Assert.Equal(new[] { ".RegistrationRequest", ".AuthenticationRequest", ".AccountDetailsRequest" }, Keys.Take(3));
            Assert.Equal("carol", (string)Sent(".AuthenticationRequest")["userName"]);
            Assert.Equal("Lounge", SceneManager.ActiveScene);
        }

        [Fact]
        public void DebugLoginShowsLoginAndRegisterErrorsAndLogsInABot()
        {
            // The authentication answer is a list, an error followed by a token, so the typed
            // login fails and the later bot login succeeds. Registration is answered with TAKEN.
            Start(true, ".AuthenticationRequest [{\"error\":{\"DETAILS\":\"UNRECOGNISED\"}},{\"authToken\":\"t\",\"userId\":\"u\"}]",
                ".RegistrationRequest {\"error\":{\"USERNAME\":\"TAKEN\"}}");

            Run("type Username bob", "type Password wrong", "click Login");
            Assert.Contains("Message \"Incorrect username or password.\"", Run("show"));

            Run("click Register", "type NewUsername rocky", "click Create");
            Assert.Contains("Message \"Username already taken.\"", Run("show"));
            Assert.Equal("DebugLogin", SceneManager.ActiveScene);

            // Closing the message and choosing RandomLogin logs in with a generated name of the
            // form player, digits, @ff.bot.
            Run("click Close", "click RandomLogin");

            Assert.Matches(@"^player\d+@ff\.bot$", (string)Sent(".AuthenticationRequest")["userName"]);
            Assert.Equal("Lounge", SceneManager.ActiveScene);
        }
    }
}
