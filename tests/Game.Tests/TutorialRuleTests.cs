using System.Collections.Generic;
using EvneTec.ForgingFighters.Tutorial;
using UnityEngine;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// TutorialManager starts each tutorial whose bit is not set in the state, and goes away when all are done.
    /// </summary>
    public class TutorialRuleTests : World
    {
        /// <summary>
        /// Records its flag when it starts listening.
        /// </summary>
        private class Step : TutorialController
        {
            public List<uint> Started;

            public override void Listen()
            {
                Started.Add(Flag);
            }
        }

        [Theory]
        [InlineData(5u, new uint[] { 2 }, false)]
        [InlineData(7u, new uint[0], true)]
        public void UnsetFlagsListen(uint state, uint[] started, bool destroyed)
        {
            var listened = new List<uint>();
            var manager = new GameObject("Tutorial").AddComponent<TutorialManager>();
            manager.Tutorials = new TutorialController[]
            {
                new Step { Flag = 1, Started = listened }, new Step { Flag = 2, Started = listened }, new Step { Flag = 4, Started = listened },
            };

            manager.State = state;
            EngineHost.Tick(0.1f);

            Assert.Equal(started, listened);
            Assert.Equal(destroyed, manager == null);
        }
    }
}
