/*
 * Handles server requests for the training center. Train starts training an attribute and
 * FinishTraining collects a finished one; each shows the waiting indicator until its response
 * arrives. Successful responses write wallet, energy, attributes and training state onto the
 * game's Fighter, while errors go to OnError. Enter and Exit switch the lounge fighter's
 * animation, and Enter must run first because Exit uses the fighter that Enter found.
 */
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Events;
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Singleton;
using UnityEngine;

namespace EvneTec.ForgingFighters.TrainingCenter
{
    public class TrainingCenterController : MonoBehaviour
    {
        public TrainingCenterModel Model;
        [Space] public ErrorEvent OnError = new ErrorEvent();

        private LoungeFighter _character;

        private void Start()
        {
            // Read from game properties; TrainingCenterUI waits for this to be non-null before its
            // first full refresh.
            Model = SimpleSingleton<Game>.Instance.Properties.Model.TrainingCenter;
        }

        public void FinishTraining()
        {
            SimpleSingleton<Game>.Instance.WaitingForServer(true);
            Core.Spark.TrainingFinish(OnTrainingFinished);
        }

        private void OnTrainingFinished(TrainingFinishResultModel model)
        {
            SimpleSingleton<Game>.Instance.WaitingForServer(false);

            if (model.Error != null)
            {
                OnError.Invoke(model.Error);
                return;
            }

            var fighter = SimpleSingleton<Game>.Instance.Fighter;
            fighter.Attributes = model.Attributes;
            fighter.TrainingState = model.State;
            Analytics.CustomEvents.TrainingComplete(model.TrainedAttribute, model.Duration);
        }

        public void Enter()
        {
            _character = FindObjectOfType<LoungeFighter>();
            _character.SetAnimation(ActionID.BaseIdle, true);
            Analytics.CustomEvents.ScreenVisit(Analytics.Context.TrainingCenter);
        }

        public void Exit()
        {
            _character.SetAnimation(ActionID.Idle, true);
        }

        public void Train(FighterAttribute attribute)
        {
            SimpleSingleton<Game>.Instance.WaitingForServer(true);
            // The request is sent whatever the local balance; the check below only decides whether
            // energy is deducted locally.
            Core.Spark.TrainingStart(attribute, OnTrainAttribute);

            var fighter = SimpleSingleton<Game>.Instance.Fighter;
            
            // e.g. 5 energy against a cost of 3 shows 2 until OnTrainAttribute replaces Energy and
            // Wallet with the server's values. Coins are not deducted locally.
            if (fighter.Model.Energy.Count < Model.EnergyCost || fighter.Model.Wallet.Coins < Model.CoinCost)
            {
                return;
            }

            // prevents multiple click
            var energy = fighter.Model.Energy;
            energy.Count -= Model.EnergyCost;
            fighter.Energy = energy;
        }

        private void OnTrainAttribute(TrainingStartResultModel model)
        {
            SimpleSingleton<Game>.Instance.WaitingForServer(false);

            if (model.Error != null)
            {
                OnError.Invoke(model.Error);
                return;
            }

            var fighter = SimpleSingleton<Game>.Instance.Fighter;
            fighter.Wallet = model.Wallet;
            fighter.Energy = model.Energy;
            fighter.TrainingState = model.State;
            Analytics.CustomEvents.TrainingStart(model.State.Attribute);
        }
    }
}
