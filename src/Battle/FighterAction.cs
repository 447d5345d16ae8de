/*
 * Times one battle action. Act resets a timer to minus Delay, and Step adds frame time, calling
 * DoAct once when the timer reaches zero. DoAct switches the fighter's animation, can queue Idle
 * after it, and plays a sound. IsExecuting and CanReact let the battle loop decide when the next
 * step may begin.
 */
using EvneTec.ForgingFighters.Audio;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Model;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle
{
    [Serializable]
    public class FighterAction
    {
        [OdinSerialize, ReadOnly] public ActionID ID;
        public float ReactionTime;
        public float Delay;
        public float Duration;
        public int OrderInLayer;
        public bool AppendIdle;

        public BattleSounds Sounds;

        protected BattleFighterController Fighter;

        private float _elapsed = 0;
        private bool _hasActed = false;

        public virtual void Act(BattleFighterController fighter, BattleFighterController opponent, BattleStep step)
        {
            _elapsed = -Delay;
            Fighter = fighter;
            _hasActed = false;
        }

        protected virtual void DoAct()
        {
            Fighter.SetAction(ID, OrderInLayer);
            if (AppendIdle) Fighter.Animator.AppendAnimation(ActionID.Idle);

            PlaySound();
        }

        protected virtual void PlaySound()
        {
            if (Sounds != null) Sounds.PlayRandom();
        }

        public void Step(float delta)
        {
            _elapsed += delta;
            if (_hasActed || _elapsed < 0) return;

            DoAct();
            _hasActed = true;
        }

        public bool CanReact
        {
            get
            {
                // A negative ReactionTime turns off early hand-over, so the loop waits the full
                // Duration. With ReactionTime 0.3 and Delay 0.5, hand-over comes once more than
                // 0.8 s have been added.
                if (ReactionTime < 0) return false;

                return ReactionTime < _elapsed;
            }
        }

        public bool IsExecuting
        {
            get { return _elapsed < Duration; }
        }
    }
}
