/*
 * Drives one fighter on the battle stage. Init spawns its character model and voice set, gives the
 * model's Spine animation to FighterAnimator, and announces the fighter through OnInit. It then
 * sets the starting HP and the first action. Later HP updates go through SetHp, which raises
 * HpChanged and, when HP drops, shows a damage number through DamageController. SetAction pairs an
 * animation with a random voice clip.
 */
using System;
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Audio;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Battle {
    public class BattleFighterController : MonoBehaviour {
        /// <summary>
        /// Raised once per Init with the fighter data and the spawned model; FighterStatusUI.Init
        /// has the matching signature.
        /// </summary>
        [Serializable]
        public class InitEvent : UnityEvent<BattleFighter, CharacterModel> {}
        
        /// <summary>
        /// Carries the new HP and whether the change was critical; PlayerHealthBar.SetValue and
        /// CriticalUI.OnDamage take the same arguments.
        /// </summary>
        [Serializable]
        public class HpChangeEvent : UnityEvent<int, bool> {}

        public FighterAnimator Animator;
        public VoiceController Voice;
        
        public Transform DefaultPosition;
        public Transform Front;
        
        public DamageController DamageController;

        [Space]
        public InitEvent OnInit = new();
        
        [Space]
        public HpChangeEvent HpChanged = new();
        
        public int Index { get; set; }
        
        public int HP { get; private set; }

        /// <summary>
        /// Always raises HpChanged, even when the value equals the current HP; Init relies on this
        /// to publish the starting HP.
        /// </summary>
        public void SetHp(int value, bool isCritical) {
            HP = value;
            HpChanged.Invoke(value, isCritical);
        }
        
        public void SetHp(int value, StepProperties properties) {
            // An unchanged HP raises nothing and shows no number.
            if (value == HP) return;
            
            // Only a drop shows a number, and it shows properties.Damage rather than the
            // difference: HP 100 to 80 with Damage 20 shows 20. A rise raises HpChanged with no
            // number.
            if (value < HP) {
                DamageController.ShowDamage(properties.Damage);
            }
            
            SetHp(value, properties.IsCritical);
        }

        public void Init(BattleFighter fighter, ActionID actionID) {
            var game = Game.Instance;

            CharacterModel character;

            // A null Appearance takes the look from SpawnFighter and the voice from game.Fighter's
            // info; otherwise the fighter's own appearance and voice are used.
            if (fighter.Appearance == null) {
                character = game.CharacterManager.SpawnFighter(Animator.transform);

                var info = game.Fighter.Info;
                Voice.Voices = AssetLoader.LoadVoices(info.Appearance.Gender, info.Voice);
            } else {
                character = game.CharacterManager.SpawnOpponent(fighter, Animator.transform);

                Voice.Voices = AssetLoader.LoadVoices(fighter.Appearance.Gender, fighter.Voice);
            }

            // Must come before SetAction, because FighterAnimator caches the renderer in this
            // setter and SetAnimation uses it.
            Animator.Animation = character.Animation;
            
            // Listeners run before the first HpChanged, so a listener such as FighterStatusUI.Init
            // can set the health bar's total before any value arrives.
            OnInit.Invoke(fighter, character);
            
            SetHp(fighter.Hp, false);
            
            // The first action always starts at sorting order 0.
            SetAction(actionID, 0);
        }

        public void SetAction(ActionID actionID, int sortingOrder) {
            Animator.SetAnimation(actionID, sortingOrder);
            Voice.PlayRandomClip(actionID);
        }
    }
}
