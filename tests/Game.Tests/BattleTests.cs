/*
 * Plays the game end to end through JobTests. Start(false, …) boots it with canned server answers,
 * which "KEY json" strings can replace. Run sends scripted commands such as click, tap, wait and
 * show, and returns the screen dump. Keys lists the request keys in sending order, and Sent gives
 * a request's data. The tests cover the cached opponent list and its free, ad-paid refresh, a full
 * battle back to the lounge, per-frame step timing, a failed battle entry, photo requests, missing
 * battle data, the battle history and the first-battle inventory.
 */
using System.Linq;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Example;
using EvneTec.Infra.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    public class BattleTests : JobTests
    {
        [Fact]
        public void OpponentListIsCachedRefreshedForFreeThenAfterAnAdAndEntersTheBattle()
        {
            Start(false);
            string screen = Run("click Opponents", "click Opponent(Clone)[1]", "show");

            // Clicking an opponent entry marks it [x] in the dump and shows that opponent's name,
            // rank, rewards and attribute value.
            Assert.Contains("Name \"brutus\"", screen);
            Assert.Contains("Rank \"#12\"", screen);
            Assert.Contains("Name \"hugo\"", screen);
            Assert.Contains("Opponent(Clone)[1] [x]", screen);
            foreach (string detail in new[] { "Name \"vera\"", "Level \"2\"", "Rank \"#21\"", "Reputation \"95\"", "Power \"38\"", "Origin \"2\"",
                "OnVictory \"Reputation: 12\\nXP: 120\\nCoins: 90\"", "OnDefeat \"Reputation: -8\\nXP: 25\\nCoins: 15\"", "Value \"Dexterity 13\"" })
                Assert.Contains(detail, screen);

            // The lounge is loaded again (after a replay) and the list is still not asked for again.
            Run("click Exit", "click Battles", "click Replay", "wait 30", "click Continue", "click Opponents");

            Assert.Contains("BATTLE_REPLAY", Keys);
            // Keys has one entry per request sent, so a single OPPONENT_LIST after the lounge
            // reloads shows the list came from the cache.
            Assert.Single(Keys, "OPPONENT_LIST");
            Assert.Equal(0, (int)Sent("OPPONENT_LIST")["REFRESH"]);

            Run("click Refresh");

            // The first refresh is free: it goes out with REFRESH 1 and PAID 0, and a new opponent
            // appears in the list.
            Assert.Equal(1, (int)Sent("OPPONENT_LIST")["REFRESH"]);
            Assert.Equal(0, (int)Sent("OPPONENT_LIST")["PAID"]);
            Assert.Contains("Name \"kenji\"", Run("show"));

            Run("click Refresh");

            // A second refresh shows the ad popup and sends nothing more, so the key count stays
            // at 2. Only after Watch does the request go out, with PAID 1.
            Assert.Contains("ShowAd(Clone) (popup)", Run("show"));
            Assert.Equal(2, Keys.Count(k => k == "OPPONENT_LIST"));

            Run("click Watch");

            Assert.Equal(1, (int)Sent("OPPONENT_LIST")["PAID"]);

            Run("click Opponent(Clone)[1]", "click Fight");

            // Entering the fight sends the picked opponent's ITEM_ID, leaves the fighter's energy
            // count at 70 and makes Battle the active scene.
            Assert.Equal("5c0f00000000000000000d05", (string)Sent("BATTLE")["ITEM_ID"]);
            Assert.Equal(70, Game.Instance.Fighter.Model.Energy.Count);
            Assert.Equal("Battle", SceneManager.ActiveScene);
        }

        [Fact]
        public void BattlePlaysToTheResultAndLevelUpThenBackToTheLounge()
        {
            Start(false);
            Host.CommandSeconds = 0.5f;
            string screen = Run("click Opponents", "click Fight", "show");

            Assert.Contains("Name \"rocky\"", screen);
            Assert.Contains("Name \"brutus\"", screen);
            // Splitting on the marker and subtracting one counts its occurrences: two photos, one
            // per fighter.
            Assert.Equal(2, screen.Split("Picture <photo>").Length - 1);
            Assert.Contains("eyes_2 mouth_2 equipment_1_2/headgear_upper", screen);
            Assert.Contains("hair_1_front hair_1_back eyes_1 mouth_1 equipment_1_1/headgear_upper", screen);

            screen = Run("tap TapArea 100 200", "tap TapArea 100 200", "tap TapArea 100 200", "tap TapArea 100 200", "tap TapArea 100 200", "show");
            string[] phrases = { "Go!", "Hit him!", "Come on!", "Knock him out!" };

            // Any of the four cheer phrases may be the one shown after the taps, so the check
            // accepts whichever appears.
            Assert.Contains(phrases, p => screen.Contains("Tap(Clone) \"" + p + "\""));
            Assert.Contains("Crowd (animation Show)", Run("wait 5", "show"));

            screen = Run("wait 6", "show");

            Assert.Contains("KnockOut(Clone) \"K.O.!\"", screen);
            Assert.Equal(-2, Object.FindObjectOfType<Battle.FighterAnimator>().GetComponent<Animator>().Parameters["action"]);
            // By the knock-out, BATTLE_FINISHED is the last request sent.
            Assert.Equal("BATTLE_FINISHED", Keys[^1]);
            Assert.Contains("Label \"rocky wins!\"", Run("wait 5", "show"));

            screen = Run("wait 4", "show");

            Assert.Contains("Title \"You win!\"", screen);
            Assert.Contains("Coins \"+120\"", screen);
            Assert.Contains("XP \"+150\"", screen);
            Assert.Contains("Reputation \"+15\"", screen);
            Assert.Contains("Level \"4\"", screen);
            Assert.Contains("Prize \"+3 attribute points\"", screen);
            Assert.Contains("Fill <ui/health_fill> fill 0.00", screen);
            // Sound effects are checked by clip name among the one-shots recorded on the shared
            // effects source. The fighter's voice comes from its own AudioSource.
            var sounds = Flipflop.Instance.SoundEffectsSource.OneShots.Select(c => c.name).ToList();
            foreach (string sound in new[] { "sfx/steps", "sfx/dodge", "sfx/critical_punch", "sfx/win" })
                Assert.Contains(sound, sounds);
            var voices = Object.FindObjectOfType<Battle.BattleFighterController>().Voice.AudioSource.OneShots;
            Assert.Contains(voices, c => c.name.StartsWith("voices/male_"));

            Run("click OK", "click Continue");

            Assert.Equal("Lounge", SceneManager.ActiveScene);
        }

        [Fact]
        public void EachFrameOfAStepAdvancesItByItsOwnDelta()
        {
            Start(false);
            Run("click Opponents", "click Fight");
            var sounds = Flipflop.Instance.SoundEffectsSource.OneShots;
            // Ticks in 1/30 s frames until the step sound starts, which is the moment the sprint
            // has just begun.
            while (!sounds.Exists(c => c.name == "sfx/steps"))
                EngineHost.Tick(1f / 30);

            // The sprint (0.6 s) began on a short frame; longer frames finish it and start the attack.
            for (int i = 0; i < 3; i++)
                EngineHost.Tick(0.3f);

            // Three 0.3 s ticks add 0.9 s, past the sprint's 0.6 s. A swing sound is therefore
            // present only if each frame advances the step by its own delta.
            Assert.Contains(sounds, c => c.name.StartsWith("sfx/swing"));
        }

        [Fact]
        public void FailedBattleEntryKeepsTheListForARefresh()
        {
            // This override makes the BATTLE request answer with error code 2, which the test
            // expects to see in the message.
            Start(false, "BATTLE {\"error\":{\"code\":2}}");
            string screen = Run("click Opponents", "click Fight", "show");

            Assert.Contains("Message \"Something is really wrong!\\nERROR_CODE: 2\"", screen);

            Run("click OK", "click Refresh");

            // After the failed entry the list is still there, and Refresh still sends a free
            // request with REFRESH 1.
            Assert.Equal(1, (int)Sent("OPPONENT_LIST")["REFRESH"]);
        }

        [Fact]
        public void PhotosAskedForInOneFrameEachArrive()
        {
            Start(false);
            var pool = Game.Instance.CharacterManager.CharacterPool;
            Texture2D first = null, second = null;

            // Two pictures are requested in the same frame. Both callbacks must fire within one
            // wait, and the photo camera must be switched off afterwards.
            pool.PhotoCamera.TakePicture(pool.Fighter.Animation, t => first = t);
            pool.PhotoCamera.TakePicture(pool.Fighter.Animation, t => second = t);
            Run("wait 1");

            Assert.NotNull(first);
            Assert.NotNull(second);
            Assert.False(pool.PhotoCamera.gameObject.activeSelf);
        }

        [Fact]
        public void BattleWithoutDataShowsInvalidDataAndReturnsToTheLounge()
        {
            Start(false);
            // Loading Battle directly, with no battle chosen, shows error code 22 and returns to
            // the lounge.
            SceneManager.LoadScene("Battle");
            string screen = Run("wait 1", "show");

            Assert.Contains("Message \"Invalid data received.\\nERROR_CODE: 22\"", screen);
            Assert.Equal("Lounge", SceneManager.ActiveScene);
        }

        [Fact]
        public void OfflineBattlesListReplayAndClear()
        {
            Start(false);
            string screen = Run("click Battles", "show");

            Assert.Equal("BATTLE_LIST", Keys[^1]);
            Assert.Contains("Challenger \"vera\"", screen);
            Assert.Contains("Result \"Lose\"", screen);
            Assert.Contains("Challenger \"hugo\"", screen);
            Assert.Contains("Result \"Win\"", screen);

            screen = Run("click Replay", "show");

            Assert.Equal("5c0f0000000000000000e001", (string)Sent("BATTLE_REPLAY")["ID"]);
            Assert.Equal("Battle", SceneManager.ActiveScene);
            Assert.Contains("Name \"vera\"", screen);

            // Each Start begins a fresh game, so the second part replays the other history entry
            // and the third clears the list.
            Start(false);
            Run("click Battles", "click Battle(Clone)[1]", "click Replay");

            Assert.Equal("5c0f0000000000000000e002", (string)Sent("BATTLE_REPLAY")["ID"]);
            Assert.Equal("Battle", SceneManager.ActiveScene);

            Start(false);
            screen = Run("click Battles", "click Clear", "show");

            Assert.Equal("BATTLE_LIST_CLEAR", Keys[^1]);
            Assert.DoesNotContain("Battle(Clone)", screen);
        }

        [Fact]
        public void FirstBattleEndGivesTheInitialInventoryOnce()
        {
            Start(false);
            // A replay counts as the first battle's end. Back in the lounge, the initial inventory
            // request is sent, a single badge appears and the shop notification is active.
            Run("click Battles", "click Replay", "wait 30", "click Continue");

            Assert.Equal("Lounge", SceneManager.ActiveScene);
            Assert.Contains("TUTORIAL_INITIAL_INVENTORY", Keys);
            Assert.Equal(1, Run("show").Split("Badge <icons/badge>").Length - 1);
            Assert.True(Game.Instance.Notification.IsActive(Notification.NotificationType.Shop));

            Run("click Battles", "click Replay", "wait 30", "click Continue");

            // A second battle end does not send the inventory request again.
            Assert.Single(Keys, "TUTORIAL_INITIAL_INVENTORY");
        }
    }
}
