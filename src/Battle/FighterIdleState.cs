/*
 * Writes -2 to the animator's "action" integer parameter each time a state using this behaviour is
 * entered.
 */
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle {
    public class FighterIdleState : StateMachineBehaviour {
        static readonly int ActionHash = Animator.StringToHash("action");

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            animator.SetInteger(ActionHash, -2);
        }
    }
}
