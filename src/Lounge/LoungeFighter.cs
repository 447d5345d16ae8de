/*
 * Shows the player's fighter in the lounge. It listens for fighter model changes, spawns the
 * character under this transform when a model arrives and loops its idle animation. When
 * destroyed, it unspawns the fighter and unsubscribes.
 */
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using UnityEngine;

namespace EvneTec.ForgingFighters.Lounge
{
    public class LoungeFighter : MonoBehaviour
    {
        private Spine.AnimationState _fighterAnimationState;
        
        void Start()
        {
            Game game = Game.Instance;
            game.Fighter.ModelChanged += OnFighterChanged;
        }
        
        public void OnFighterChanged(FighterModel model)
        {
            // A null model spawns nothing and keeps the previous animation state.
            if (model == null)
                return;
            
            Game game = Game.Instance;
            CharacterModel character = game.CharacterManager.SpawnFighter(transform);
            _fighterAnimationState = character.Animation.AnimationState;
            
            // Queued on track 0 with no delay, looping.
            _fighterAnimationState.AddAnimation(0, ActionAnimation.Animations[ActionID.Idle].Name, true, 0.0f);
        }

        /// <summary>
        /// Requires that OnFighterChanged has already run with a non-null model, because until then
        /// the animation state is null; the new animation replaces whatever is playing on track 0.
        /// </summary>
        public void SetAnimation(ActionID action, bool loop)
        {
            _fighterAnimationState.SetAnimation(0, ActionAnimation.Animations[action].Name, loop);
        }
        
        private void OnDestroy()
        {
            Game game = Game.Instance;
            game.CharacterManager.UnspawnFighter();
            game.Fighter.ModelChanged -= OnFighterChanged;
        }
    }
}
