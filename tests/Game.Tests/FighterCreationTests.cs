/*
 * Runs fighter creation on an account whose fighterInfo is removed from the canned answer, so
 * login lands in the FighterCreation scene. Further overrides replace the answers to the creation
 * request or to its data. Random.InitState fixes the seed so that Randomize picks the same
 * appearance on every run.
 */
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    public class FighterCreationTests : JobTests
    {
        [Fact]
        public void CreateFighterFromTheChoicesShown()
        {
            var account = (JObject)Answer(".AccountDetailsRequest");
            ((JObject)account["scriptData"]).Remove("fighterInfo");
            UnityEngine.Random.InitState(3);
            // The array answers successive FIGHTER_CREATE requests in order: error code 5 first,
            // then the normal answer.
            Start(false, ".AccountDetailsRequest " + account, "FIGHTER_CREATE [{\"error\":{\"code\":5}}," + Answer("FIGHTER_CREATE") + "]");
            string first = Run("show");

            Assert.Equal("FighterCreation", SceneManager.ActiveScene);
            Assert.Contains("FIGHTER_CREATION_DATA", Keys);
            Assert.Contains("Name \"Street Brawler\"", first);
            Assert.Contains("Value \"Strength 4\"", first);

            string screen = Run("click Randomize", "click NextOrigin", "click Female", "click NextHair", "click PreviousEyes", "click NextMouth", "click NextSkinColor", "show");

            Assert.Contains("Name \"Mountain Monk\"", screen);
            Assert.Contains("Value \"Resistance 4\"", screen);
            Assert.Contains("Female [x]", screen);
            Assert.Contains("    Female (", screen);
            Assert.Contains("hair_2_front hair_2_back eyes_2 mouth_3", screen);
            Assert.Contains("tint #8D5524", screen);
            Assert.DoesNotContain("    Male (", screen);
            Assert.Contains("Label \"Mohawk\"", screen);
            Assert.Contains("Label \"Fierce\"", screen);
            Assert.Contains("Label \"Frown\"", screen);
            Assert.Contains("Swatch <ui/swatch> color #8D5524", screen);

            // A name of only spaces is refused before any FIGHTER_CREATE is sent.
            Run("type Name    ", "click Create");

            Assert.Contains("Message \"Please provide a name for your fighter.\"", Run("show"));
            Assert.DoesNotContain("FIGHTER_CREATE", Keys);

            // This name is sent, gets the error 5 answer, shows the name message and keeps the
            // creation scene. The next Create then receives the normal answer.
            Run("type Name  Big Joe ", "click Create");

            Assert.Contains("Message \"That name can't be right.\"", Run("show"));
            Assert.Equal("FighterCreation", SceneManager.ActiveScene);

            string output = Run("click Create");
            JObject create = Sent("FIGHTER_CREATE");

            // The padded "  Big Joe " arrives trimmed and lower-cased. ORIGIN 1 and gender 1
            // follow NextOrigin and Female.
            Assert.Equal("big joe", (string)create["NAME"]);
            Assert.Equal(1, (int)create["ORIGIN"]);
            Assert.Equal("{\"gender\":1,\"skinColor\":\"skin_3\",\"hair\":\"hair_2\",\"eyes\":\"eyes_2\",\"mouth\":\"mouth_3\"}", create["APPEARANCE"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.InRange((int)create["VOICE"], 0, 2);
            // Each change counter is 1, and invalid_names is 1 although two names were refused.
            Assert.Contains("Analytics customization_ux: {\"changed_origin\":1,\"changed_gender\":1,\"changed_hair_type\":1,\"changed_eyes_type\":1,\"changed_mouth_type\":1,\"changed_skin_color\":1,\"randomized_appearance\":1,\"invalid_names\":1", output);
            Assert.Contains("Analytics customization_appearance:", output);
            Assert.Equal("Lounge", SceneManager.ActiveScene);
        }

        [Fact]
        public void FailedCreationDataKeepsTheLoadingScreenUp()
        {
            var account = (JObject)Answer(".AccountDetailsRequest");
            ((JObject)account["scriptData"]).Remove("fighterInfo");
            Start(false, ".AccountDetailsRequest " + account, "FIGHTER_CREATION_DATA {\"error\":{\"code\":2}}");
            string screen = Run("show");

            Assert.Contains("Message \"Something is really wrong!\\nERROR_CODE: 2\"", screen);
            // When the creation data fails, the loading screen stays in the dump beneath the error
            // message.
            Assert.Contains("  Loading", screen);
        }
    }
}
