using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Notification;
using EvneTec.Infra.Core;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    public class LoungeTests : JobTests
    {
        [Fact]
        public void LoungeShowsFighterWalletAndEnergyAndChecksEnergyWhenItRefills()
        {
            Start(false);
            string screen = Run("show");
            CharacterModel character = Game.Instance.CharacterManager.CharacterPool.Fighter;

            // FIGHTER_DATA has to be the last request sent at startup, so the lounge only draws
            // once the fighter's data has arrived.
            Assert.Equal("FIGHTER_DATA", Keys[^1]);
            Assert.Equal(3, Game.Instance.Fighter.Model.Level);
            Assert.Equal("Fighter", character.transform.parent.name);
            Assert.Contains("hair_1_front hair_1_back eyes_1 mouth_1 equipment_1_1/headgear_upper", screen);
            Assert.Contains("equipment_1_1/boot_left tint #FFE0BD", screen);
            Assert.NotNull(character.Picture);
            Assert.Equal("idle", character.Animation.AnimationState.GetCurrent(0).Animation.Name);
            // Wallet amounts are printed with thousands separators, so 1500 coins appears as
            // "1,500".
            Assert.Contains("Amount \"1,500\"", screen);
            Assert.Contains("Amount \"25\"", screen);
            Assert.Contains("Value \"80\"", screen);
            // Only the prefix is checked because the refill timer counts down. Any value under two
            // minutes fits, so the 120-second wait below is sure to cross a refill.
            Assert.Contains("Refill \"01:5", screen);
            Assert.Contains("Background <backgrounds/lounge_0>", screen);
            Assert.DoesNotContain("Loading", screen);
            Assert.Equal("music/lounge", Flipflop.Instance.MusicSource.clip.name);
            Assert.True(Flipflop.Instance.MusicSource.isPlaying);

            // When the refill timer runs out the game asks the server with ENERGY_CHECK, and the
            // shown energy rises from 80 to 81.
            Run("wait 120");

            Assert.Equal("ENERGY_CHECK", Keys[^1]);
            Assert.Contains("Value \"81\"", Run("show"));
        }

        [Fact]
        public void PendingPopupsCollectCoinsAgreeRewardAndEnterTheBattle()
        {
            var account = (JObject)Answer(".AccountDetailsRequest");
            var info = (JObject)account["scriptData"]["fighterInfo"];
            info["offlineCoins"] = 250;
            info["agreedWithBeta"] = false;
            info["hasUnfinishedBattle"] = true;
            info["betaReward"] = JObject.Parse("{\"coins\":1000,\"xcoins\":50,\"virtualGoods\":[{\"shortcode\":\"ENERGY_DRINK\",\"amount\":3}]}");
            Start(false, ".AccountDetailsRequest " + account);
            string screen = Run("show");

            Assert.Contains("BETA_TESTER_AGREEMENT", Keys);
            Assert.Contains("Amount \"250\"", screen);
            Assert.Contains("Text \"This is a beta version", screen);
            Assert.Contains("Coins \"1,000\"", screen);
            Assert.Contains("Gold \"50\"", screen);
            Assert.Contains("UnfinishedBattle(Clone)", screen);

            // The popups are dismissed in this order, and the three requests below must be sent in
            // the same order.
            screen = Run("click Accept", "click Agree", "click Confirm", "show");

            Assert.Equal(new[] { "ACCEPT_OFFLINE_COINS", "BETA_TESTER_AGREED", "BETA_REWARD_GET_PRIZES" }, Keys[^3..]);
            Assert.DoesNotContain("OfflineCoins(Clone)", screen);
            Assert.DoesNotContain("BetaAgreement(Clone)", screen);
            Assert.DoesNotContain("BetaReward(Clone)", screen);
            Assert.Equal(0, Game.Instance.Fighter.Info.OfflineCoins);
            Assert.Equal(2500, Game.Instance.Fighter.Model.Wallet.Coins);
            Assert.Contains("Amount \"2,500\"", screen);
            Assert.Equal(5, Game.Instance.Fighter.VirtualGoods["ENERGY_DRINK"]);

            // Entering the unfinished battle fetches it first and then switches the active scene
            // to Battle.
            screen = Run("click Enter", "show");

            Assert.Equal("GET_UNFINISHED_BATTLE", Keys[^1]);
            Assert.Equal("Battle", SceneManager.ActiveScene);
            Assert.DoesNotContain("UnfinishedBattle(Clone)", screen);
        }

        [Fact]
        public void BetaDisagreementExits()
        {
            var account = (JObject)Answer(".AccountDetailsRequest");
            account["scriptData"]["fighterInfo"]["agreedWithBeta"] = false;
            Start(false, ".AccountDetailsRequest " + account);
            Run("click Disagree");

            // Clicking Disagree on the beta agreement asks the application to quit rather than
            // continuing into the lounge.
            Assert.True(Application.QuitRequested);
        }

        [Fact]
        public void AudioTogglesMuteTheMixersAndPersist()
        {
            Start(false);
            Run("click MuteMusic", "click MuteSounds");
            LocalOptions options = Game.Instance.LocalOptions;

            // -80 dB is the level both mixers get when muted.
            Assert.True(options.Music.GetFloat(LocalOptions.MasterVolume, out float music) && music == -80f);
            Assert.True(options.SoundEffects.GetFloat(LocalOptions.MasterVolume, out float sounds) && sounds == -80f);

            // A second Start rebuilds the game. Both toggles are still checked afterwards, so the
            // mute choices come back from saved preferences.
            Start(false);
            string screen = Run("show");
            options = Game.Instance.LocalOptions;

            Assert.Contains("MuteMusic [x]", screen);
            Assert.Contains("MuteSounds [x]", screen);

            Run("click MuteSounds");

            Assert.False(options.SfxMuted);
            // Unmuting leaves no master volume set on the sound-effects mixer. The preference is
            // saved as 0, read here with a default of 1. Music stays muted.
            Assert.False(options.SoundEffects.GetFloat(LocalOptions.MasterVolume, out _));
            Assert.Equal(0, PlayerPrefs.GetInt(LocalOptions.SfxOptionKey, 1));
            Assert.True(options.MusicMuted);
        }

        [Fact]
        public void BadgesFollowTheirStateWithASoundAndClearEverywhere()
        {
            Start(false);
            NotificationCenter notification = Game.Instance.Notification;
            notification.SetActive(NotificationType.TrainingCenter, true);
            notification.SetActive(NotificationType.Shop, true);
            string screen = Run("show");

            // Splitting on the badge text gives one more piece than there are matches. Three
            // pieces therefore means two badges, one per active type, and each badge played the
            // notification sound once.
            Assert.Equal(2, screen.Split("Badge <icons/badge>").Length - 1);
            Assert.Equal(2, Flipflop.Instance.SoundEffectsSource.OneShots.FindAll(c => c.name == "sfx/notification").Count);

            // Opening the shop clears its own badge. The training badge stays until its type is
            // set inactive.
            Run("click Shop", "click Exit");

            Assert.False(notification.IsActive(NotificationType.Shop));
            Assert.True(notification.IsActive(NotificationType.TrainingCenter));
            Assert.Equal(1, Run("show").Split("Badge <icons/badge>").Length - 1);

            notification.SetActive(NotificationType.TrainingCenter, false);

            Assert.DoesNotContain("Badge", Run("show"));
        }

        [Fact]
        public void TooltipsOpenAtTheirObjects()
        {
            Start(false);
            string screen = Run("click ReputationInfo", "click EnergyInfo", "show");

            Assert.Contains("Tooltip(Clone) (popup)", screen);
            Assert.Contains("Content \"Win battles to gain reputation and climb the ranks.\"", screen);
            Assert.Contains("EnergyTooltip(Clone) (popup)", screen);
            Assert.Contains("Content \"Fights and training cost energy; it refills over time.\"", screen);
            Assert.Contains(Flipflop.Instance.SoundEffectsSource.OneShots, c => c.name == "sfx/tooltip");
        }

        [Fact]
        public void ErrorsShowTheirCodeAndTheWaitingPanelBlocks()
        {
            // Answering FIGHTER_DATA with an error code shows the error popup with that code. The
            // waiting panel stays up and turns away clicks.
            Start(false, "FIGHTER_DATA {\"error\":{\"code\":1}}");
            string screen = Run("show");

            Assert.Contains("Title \"OH, NO!\"", screen);
            Assert.Contains("Message \"Something is really wrong!\\nERROR_CODE: 1\"", screen);
            Assert.Contains("BusyIcon", screen);
            Assert.Contains("blocked: waiting for the server", Run("click Shop"));

            Game.Instance.ShowError(Error.GetError(ErrorCode.NOT_ENOUGH_MONEY));
            Game.Instance.WaitingForServer(false);
            Game.Instance.WaitingForServer(true);

            // After re-showing the waiting panel, 0.2 s shows the panel without the busy icon. By
            // 0.7 s in total the icon has appeared, so it appears after a delay within that
            // window.
            screen = Run("wait 0.2", "show");

            Assert.Contains("Message \"Not enough money.\"", screen);
            Assert.Contains("WaitingForServer", screen);
            Assert.DoesNotContain("BusyIcon", screen);
            Assert.Contains("BusyIcon", Run("wait 0.5", "show"));
        }
    }
}
