/*
 * Copies a TimerController's RemainingSeconds into the inherited Seconds label, writing it only on
 * frames where the value has changed.
 */
using EvneTec.ForgingFighters.UI;
using UnityEngine;

namespace EvneTec.ForgingFighters.Timer
{
    public class TimerUI : TimeLabel
    {
        public TimerController Timer;
        /// <summary>
        /// Starting at -1 makes the first Update write the label, unless the timer itself holds -1.
        /// </summary>
        private int _lastTime = -1;

        private void Update()
        {
            if (_lastTime == Timer.RemainingSeconds)
            {
                return;
            }

            _lastTime = Timer.RemainingSeconds;
            Seconds = _lastTime;
        }
    }
}
