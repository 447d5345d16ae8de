/*
 * Tweens the fighter along x to the opponent's Front position over Duration, starting after
 * AnimationDelay seconds, while the base class times the sprint animation.
 */
using DG.Tweening;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.Battle
{
    public class SprintAction : FighterAction
    {
        public Ease Ease;
        public float AnimationDelay = 1f;

        public override void Act(BattleFighterController fighter, BattleFighterController opponent, BattleStep step)
        {
            fighter.transform.DOMoveX(opponent.Front.position.x, Duration).SetEase(Ease).SetDelay(AnimationDelay);
            base.Act(fighter, opponent, step);
        }
    }
}
