/*
 * Plays actions on a fighter's Spine skeleton. Each ActionID is looked up in
 * ActionAnimation.Animations and played on track 0, either replacing the current animation or
 * queued after it. The Animation setter must run first, because it also caches the MeshRenderer
 * whose sorting order SetAnimation changes.
 */
using EvneTec.ForgingFighters.Character;
using Spine.Unity;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle {
    public class FighterAnimator : MonoBehaviour {
        MeshRenderer _renderer;
        SkeletonAnimation _animation;
        
        public SkeletonAnimation Animation {
            get => _animation;
            set {
                _animation = value;
                _renderer = _animation.GetComponent<MeshRenderer>();
            }
        }
        
        public void SetAnimation(ActionID actionID, int sortingOrder) {
            _renderer.sortingOrder = sortingOrder;
            
            // An ActionID with no table entry throws KeyNotFoundException.
            var item = ActionAnimation.Animations[actionID];
            _animation.state.SetAnimation(0, item.Name, item.Loop);
        }

        public void AppendAnimation(ActionID actionID) {
            var item = ActionAnimation.Animations[actionID];
            _animation.state.AddAnimation(0, item.Name, item.Loop, 0);
        }
   
    }
}
