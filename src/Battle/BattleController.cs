/*
 * Runs one battle scene by replaying a precomputed BattleModel that the previous scene left in
 * SharedData under BattleDataKey. If no model is present, Start shows an error and returns to the
 * lounge. Otherwise it numbers the fighters and starts ExecuteSteps, which plays each step's
 * FighterAction frame by frame. After the last step it reports the finish to the server, raises
 * Finished and later shows victory and death poses. The server result arrives in OnBattleFinished.
 * Awake and OnDestroy pair the battle sound bundle load with the navigation lock.
 */
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Battle.Tap;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Core;
using EvneTec.Infra.Scene;
using EvneTec.Infra.Util;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Battle
{
    [System.Serializable]
    public class BattleStartedEvent : UnityEvent<InitialState>
    {

    }

    [System.Serializable]
    public class BattleFinishedEvent : UnityEvent<InitialState, FinalState>
    {

    }

    [System.Serializable]
    public class BattleResultEvent : UnityEvent<BattleResultModel>
    {

    }

    public sealed class BattleController : SceneController
    {
        public const string BattleDataKey = "BattleType";

        public BattleData Data;

        public BattleFighterController[] Fighters;

        [Space] public BattleStartedEvent Started = new BattleStartedEvent();
        [Space] public BattleFinishedEvent Finished = new BattleFinishedEvent();
        [Space] public BattleResultEvent ResultReceived = new BattleResultEvent();

        public SceneField Lounge;
        public TapManager TapManager;

        private BattleModel _model;
        private float _startTime;

        private void Awake()
        {
            AssetLoader.LoadSoundEffects("battle");
            Flipflop.Navigation.Enabled = false;
        }

        private IEnumerator Start()
        {
            BattleModel model = SharedData.Get(BattleDataKey) as BattleModel;

            if (model == null)
            {
                Game.Instance.ShowError(Error.GetError(ErrorCode.INVALID_DATA));
                Flipflop.LoadScene(Lounge, true);
                yield break;
            }

            // Setup waits one frame, so every object active at scene load has run its Start first.
            yield return null;

            for (int i = 0, len = Fighters.Length; i < len; i++)
            {
                // Index ties each controller to its slot in the model's fighter arrays, and both
                // PrepareBattle and the actions rely on it.
                Fighters[i].Index = i;
            }

            PrepareBattle(model);
        }

        private void PrepareBattle(BattleModel model)
        {
            _model = model;

            foreach (BattleFighterController fighter in Fighters)
            {
                fighter.Init(model.InitialState.Fighters[fighter.Index], ActionID.Idle);
            }

            Started.Invoke(model.InitialState);

            Ready();

            StartCoroutine(ExecuteSteps());

            // OnBattleFinished reads this to report the battle duration.
            _startTime = Time.unscaledTime;

            Analytics.CustomEvents.BattleStart();
        }

        private IEnumerator ExecuteSteps()
        {
            int stepIndex = 0;
            int len = _model.Steps.Length;

            yield return new WaitForSeconds(Data.InitialDelay);

            while (stepIndex < len)
            {
                BattleStep step = _model.Steps[stepIndex];
                // step.Action is cast to ActionID to pick the shared FighterAction from Data. The
                // target is the next fighter, wrapping around, e.g. owner 1 of 2 targets fighter
                // 0.
                FighterAction action = Data.Actions[(ActionID)step.Action];
                // Act only resets the action. DoAct fires from Step once Delay has passed, and the
                // next step begins after Duration ends or once ReactionTime is exceeded.
                action.Act(Fighters[step.Owner], Fighters[(step.Owner + 1) % Fighters.Length], step);

                // Each frame advances the action by its own delta.
                while (action.IsExecuting && !action.CanReact)
                {
                    action.Step(Time.deltaTime);
                    yield return null;
                }

                // && binds before ||, so the crowd shows for attacks by fighter 0 and for counters
                // by either fighter.
                if (step.Owner == 0 && action.ID == ActionID.Attack || action.ID == ActionID.Counter)
                {
                    TapManager.ShowCrowd();
                }

                stepIndex++;
            }

            Core.Spark.BattleFinished(OnBattleFinished);

            Finished.Invoke(_model.InitialState, _model.FinalState);

            yield return new WaitForSeconds(Data.FinalStateDelay);
            // Winner and Loser are indexes into Fighters.
            Fighters[_model.FinalState.Winner].SetAction(ActionID.Victory, 1);
            Fighters[_model.FinalState.Loser].SetAction(ActionID.Death, 0);
        }

        private void OnBattleFinished(BattleResultModel model)
        {
            // The completion event is sent even when the result carries an error.
            Analytics.CustomEvents.BattleComplete(model.EarnedCoins, model.EarnedXP, model.Win, _startTime, _model.Steps.Length);

            if (model.Error == null)
                ResultReceived.Invoke(model);
            else
                Game.Instance.ShowError(model.Error);
        }

        private void OnDestroy()
        {
            AssetLoader.UnloadSoundEffects("battle");
            Game.Instance.CharacterManager.UnspawnFighter();
            Game.Instance.CharacterManager.UnspawnOpponent();
            Flipflop.Navigation.Enabled = true;
        }
    }
}
