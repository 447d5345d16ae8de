using EvneTec.ForgingFighters.Timer;
using UnityEngine;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// TimerController: whole seconds on unscaled time, stopped by focus changes, catching up after being disabled.
    /// </summary>
    public class TimerRuleTests : World
    {
        private readonly TimerController _timer;
        private int _elapsed;

        public TimerRuleTests()
        {
            _timer = new GameObject("Timer").AddComponent<TimerController>();
            // Each test gets a fresh timer and counter, since the base class resets the world
            // first.
            _timer.Elapsed.AddListener(() => _elapsed++);
        }

        /// <summary>
        /// One frame takes off at most one second and carries the rest. A single 2.5 s frame leaves
        /// 2 of 3, and a 0.5 s frame after it leaves 1. Elapsed fires once on reaching 0, not on
        /// later frames, and a 0-second timer never fires it.
        /// </summary>
        [Theory]
        [InlineData(3, 1, 0, 1f, 1f)]
        [InlineData(3, 0, 1, 1f, 1f, 1f, 1f)]
        [InlineData(3, 2, 0, 2.5f)]
        [InlineData(3, 1, 0, 2.5f, 0.5f)]
        [InlineData(0, 0, 0, 1f, 1f)]
        public void CountsDownWholeSeconds(int seconds, int remaining, int elapsed, params float[] frames)
        {
            // A pause (timeScale 0) does not stop the countdown.
            Time.timeScale = 0f;
            _timer.Play(seconds);

            foreach (var frame in frames)
            {
                EngineHost.Tick(frame);
            }

            Assert.Equal(remaining, _timer.RemainingSeconds);
            Assert.Equal(elapsed, _elapsed);
        }

        [Fact]
        public void FocusChangeStopsAndRegainingFiresElapsed()
        {
            _timer.Play(5);
            EngineHost.Tick(1f);

            // Losing focus freezes the count at 4. Regaining focus fires Elapsed once without
            // counting further.
            EngineHost.ApplicationFocus(false);
            EngineHost.RunFor(2f);
            Assert.Equal(4, _timer.RemainingSeconds);
            Assert.Equal(0, _elapsed);

            EngineHost.ApplicationFocus(true);
            EngineHost.RunFor(2f);
            Assert.Equal(4, _timer.RemainingSeconds);
            Assert.Equal(1, _elapsed);
        }

        /// <summary>
        /// Time spent disabled comes off in whole seconds on enable: 3.5 s takes 3 from 9, leaving
        /// 6. The spare half second makes the next 0.5 s frame reach 5. When the gap covers all 9
        /// seconds, Elapsed fires once and the count stays at 9.
        /// </summary>
        [Theory]
        [InlineData(3.5f, 6, 0, 5)]
        [InlineData(9f, 9, 1, 9)]
        public void DisabledTimeIsSubtractedOnEnable(float hidden, int remaining, int elapsed, int halfSecondLater)
        {
            _timer.Play(10);
            EngineHost.Tick(1f);
            _timer.enabled = false;
            EngineHost.Tick(hidden);

            _timer.enabled = true;
            Assert.Equal(remaining, _timer.RemainingSeconds);
            Assert.Equal(elapsed, _elapsed);

            EngineHost.Tick(0.5f);
            Assert.Equal(halfSecondLater, _timer.RemainingSeconds);
            Assert.Equal(elapsed, _elapsed);
        }
    }
}
