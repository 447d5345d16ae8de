/*
 * Moves the fighter back along x to its DefaultPosition over Duration with the chosen ease, then
 * sets Idle when the tween completes. The base class still times the DoAct animation.
 */
using DG.Tweening;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.Battle
{
    public class RetreatAction : FighterAction
    {
        public Ease Ease;

        public override void Act(BattleFighterController fighter, BattleFighterController opponent, BattleStep step)
        {
            base.Act(fighter, opponent, step);
            fighter.transform.DOMoveX(fighter.DefaultPosition.position.x, Duration).SetEase(Ease).OnComplete(() =>
            {
                fighter.SetAction(ActionID.Idle, OrderInLayer);
            });
        }
    }
}
