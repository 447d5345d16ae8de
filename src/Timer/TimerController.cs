/*
 * Counts down whole seconds in unscaled time and raises Elapsed when the count reaches zero. Play
 * starts the countdown. Time spent disabled is subtracted on re-enable using real elapsed time.
 * Any focus change stops the countdown, and regaining focus also raises Elapsed at once.
 */
using EvneTec.ForgingFighters.Events;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Timer
{
    public class TimerController : MonoBehaviour
    {
        [System.NonSerialized] public int RemainingSeconds;
        private float _elapsed;
        private float _disabledTime;
        private bool _stopped = true;
        
        [Space]
        public UnityEvent Elapsed = new UnityEvent();

        public void Play(int time)
        {
            RemainingSeconds = time;
            _elapsed = 0;
            // A time of zero or less leaves the timer stopped, so Elapsed never fires for that
            // call.
            _stopped = time <= 0;
        }

        private void Update()
        {
            if (_stopped)
            {
                return;
            }

            _elapsed += Time.unscaledDeltaTime;

            if (_elapsed < 1f)
            {
                return;
            }

            // Subtracting one instead of resetting keeps the leftover fraction, e.g. 1.03 leaves
            // 0.03 toward the next second. At most one second is counted per frame.
            _elapsed--;
            RemainingSeconds--;

            if (RemainingSeconds == 0)
            {
                _stopped = true;
                Elapsed.Invoke();
            }
        }

        private void OnApplicationFocus(bool focusStatus)
        {
            // elapsed events are executed prematurely sometimes
            _stopped = true;    
            
            if (focusStatus)
            {
                Elapsed.Invoke();
            }
        }

        private void OnDisable()
        {
            // Remembers when disabling began, so OnEnable can subtract the time spent hidden.
            _disabledTime = Time.unscaledTime;

            if (_stopped)
            {
                return;
            }

            _stopped = true;
        }
        
        private void OnEnable()
        {
            if (RemainingSeconds <= 0)
            {
                return;
            }

            var elapsedWhileDisabled = Time.unscaledTime - _disabledTime;

            if (elapsedWhileDisabled <= 0f)
            {
                return;
            }
            
            // e.g. 10 seconds left and 3.4 s disabled gives 6.6: RemainingSeconds becomes 7 and
            // _elapsed becomes 0.6, so the next tick comes 0.4 s later and shows 6.
            var remaining = RemainingSeconds - elapsedWhileDisabled;

            if (remaining > 0f)
            {
                RemainingSeconds = Mathf.CeilToInt(remaining);
                _elapsed = 1f - (RemainingSeconds - remaining);
                _stopped = false;
                return;
            }
            
            // Time ran out while disabled, so Elapsed fires at once and the timer stays stopped.
            Elapsed.Invoke();
        }
    }
}
