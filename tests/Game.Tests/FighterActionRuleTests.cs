/*
 * Drives a FighterAction subclass that only counts DoAct. Act starts it and Step deltas advance
 * it, and the test then reads Acts, CanReact and IsExecuting.
 */
using EvneTec.ForgingFighters.Battle;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// FighterAction's timing: it acts once when the delay is over, may let the next action react after
    /// ReactionTime and runs for Duration, all counted from -Delay.
    /// </summary>
    public class FighterActionRuleTests : World
    {
        /// <summary>
        /// Counts DoAct instead of animating a fighter.
        /// </summary>
        private class CountedAction : FighterAction
        {
            public int Acts;

            protected override void DoAct()
            {
                Acts++;
            }
        }

        /// <summary>
        /// Time starts at -Delay. In the third case the steps add 1.5, so time reaches 1.0: one act
        /// at 0, past ReactionTime 0.25, and at Duration 1, so it can react but has stopped. The
        /// fourth case shows that time equal to ReactionTime (0.5) does not yet allow a reaction.
        /// </summary>
        [Theory]
        [InlineData(0.5f, 0.25f, 1f, 0, false, true, 0.25f)]
        [InlineData(0.5f, 0.25f, 1f, 1, false, true, 0.25f, 0.25f)]
        [InlineData(0.5f, 0.25f, 1f, 1, true, false, 0.25f, 0.25f, 0.5f, 0.5f)]
        [InlineData(0f, 0.5f, 1f, 1, false, true, 0.5f)]
        [InlineData(0f, -1f, 1f, 1, false, false, 5f)]
        public void ActsOnceAfterDelayThenReactsAndEnds(float delay, float reactionTime, float duration,
            int acts, bool canReact, bool executing, params float[] steps)
        {
            var action = new CountedAction { Delay = delay, ReactionTime = reactionTime, Duration = duration };
            // Null arguments suffice because the counted DoAct uses none of them.
            action.Act(null, null, null);

            foreach (var step in steps)
            {
                action.Step(step);
            }

            Assert.Equal(acts, action.Acts);
            Assert.Equal(canReact, action.CanReact);
            Assert.Equal(executing, action.IsExecuting);
        }

        [Fact]
        public void ActingAgainRestartsTheDelay()
        {
            var action = new CountedAction { Delay = 0.5f, Duration = 1f };
            action.Act(null, null, null);
            action.Step(2f);
            // Acting again sets time back to -0.5. The first 0.25 step leaves it at -0.25 with no
            // new act, and the second reaches 0 and acts.
            action.Act(null, null, null);
            action.Step(0.25f);

            Assert.Equal(1, action.Acts);
            Assert.True(action.IsExecuting);
            action.Step(0.25f);
            Assert.Equal(2, action.Acts);
        }
    }
}
