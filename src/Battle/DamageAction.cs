/*
 * A FighterAction for taking a hit. It keeps the step it is given, and when the action fires it
 * also sets the fighter's HP to that step's value at the fighter's Index. Critical steps play only
 * CriticalSounds, and other steps play the normal Sounds.
 */
using EvneTec.ForgingFighters.Audio;
using EvneTec.ForgingFighters.Model;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle
{
    public class DamageAction : FighterAction
    {
        public BattleSounds CriticalSounds;

        private BattleStep _step;

        public override void Act(BattleFighterController fighter, BattleFighterController opponent, BattleStep step)
        {
            base.Act(fighter, opponent, step);
            _step = step;
        }

        protected override void DoAct()
        {
            base.DoAct();
            Fighter.SetHp(_step.Fighters[Fighter.Index].Hp, _step.Properties);
        }

        protected override void PlaySound()
        {
            if (_step.Properties.IsCritical)
            {
                if (CriticalSounds != null)
                {
                    CriticalSounds.PlayRandom();
                }
            }
            else if (Sounds != null)
            {
                Sounds.PlayRandom();
            }
        }
    }
}
