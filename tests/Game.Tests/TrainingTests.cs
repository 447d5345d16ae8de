/*
 * Plays the lounge training flow from the Train menu through the server's start, check and finish
 * requests. Along the way it checks the popups, the fighter's attributes and training state, and
 * the fighter's animation.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    public class TrainingTests : JobTests
    {
        [Fact]
        public void TrainStrengthUntilTheCompletionPopupIsClosed()
        {
            Start(false);
            string screen = Run("click Train", "click Strength", "show");
            // The lounge fighter's skeleton is taken once, so its animation can be compared before
            // and after the training menu.
            var fighter = Object.FindObjectOfType<LoungeFighter>().GetComponentInChildren<Spine.Unity.SkeletonAnimation>();

            // While the training menu is open the fighter plays base_idle, and after Exit it is
            // back to idle.
            Assert.Equal("base_idle", fighter.AnimationState.GetCurrent(0).Animation.Name);
            Assert.Contains("Message \"Train Strength?\"", screen);
            Assert.Contains("Icon <icons/strength>", screen);
            Assert.Contains("EnergyCost \"10\"", screen);
            Assert.Contains("CoinsCost \"100\"", screen);
            Assert.Contains("Duration \"01:00\"", screen);

            // Confirming sends TRAINING_START with attribute 0 for Strength and closes the
            // confirmation. The countdown then shows one second below the one-minute duration.
            screen = Run("click Yes", "show");

            Assert.Equal(0, (int)Sent("TRAINING_START")["ATTRIBUTE"]);
            Assert.Contains("Value \"70\"", screen);
            Assert.Contains("Amount \"1,400\"", screen);
            Assert.Contains("Attribute <icons/strength>", screen);
            Assert.Contains("Remaining \"00:59\"", screen);
            Assert.DoesNotContain("TrainingConfirmation(Clone)", screen);

            // After the 60 seconds, the game sends TRAINING_CHECK and the state becomes
            // WasTraining. A badge and the completion popup appear.
            screen = Run("wait 60", "show");

            Assert.Equal("TRAINING_CHECK", Keys[^1]);
            Assert.Equal(TrainState.WasTraining, Game.Instance.Fighter.Model.TrainingState.State);
            Assert.Contains("Badge <icons/badge>", screen);
            Assert.Contains("TrainingComplete(Clone) (popup)", screen);

            // Closing the popup sends TRAINING_FINISH, which raises Strength to 13, returns the
            // state to Idle and removes the badge.
            screen = Run("click OK", "show");

            Assert.Equal("TRAINING_FINISH", Keys[^1]);
            Assert.Equal(13, Game.Instance.Fighter.Model.Attributes.Strength);
            Assert.Equal(TrainState.Idle, Game.Instance.Fighter.Model.TrainingState.State);
            Assert.DoesNotContain("Badge", screen);
            Assert.Contains("Strength [button] <icons/strength>", screen);

            Run("click Exit");

            Assert.Equal("idle", fighter.AnimationState.GetCurrent(0).Animation.Name);
        }

        [Fact]
        public void IdleTrainingStateWithoutAnAttributeIsRead()
        {
            var data = Answer("FIGHTER_DATA");
            ((JObject)data["scriptData"]["result"]["trainingState"]).Remove("attribute");
            Start(false, "FIGHTER_DATA " + data.ToString(Formatting.None));

            Assert.Equal(TrainState.Idle, Game.Instance.Fighter.Model.TrainingState.State);
            Assert.Contains("Strength [button] <icons/strength>", Run("click Train", "show"));
        }
    }
}
