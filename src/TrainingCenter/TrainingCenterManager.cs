/*
 * Keeps the training timer in step with the server. Whenever the fighter's training state changes,
 * the timer restarts with its RemainingTime, and the training-center notification shows if the
 * state is WasTraining. When the timer elapses, Check asks the server for the current state and
 * writes it back to the fighter.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Notification;
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using UnityEngine;
using Spark = EvneTec.ForgingFighters.Core.Spark;

namespace EvneTec.ForgingFighters.TrainingCenter
{
    public class TrainingCenterManager : MonoBehaviour
    {
        public Game Game;
        public Timer.TimerController Timer;

        private void Start()
        {
            Timer.Elapsed.AddListener(Check);
            SimpleSingleton<Game>.Instance.Fighter.TrainingStateChanged += OnTrainingStateChanged;
        }

        private void OnTrainingStateChanged(Model.TrainStateModel model)
        {
            // A RemainingTime of 0 or less leaves the timer stopped, so no further Check follows
            // from it.
            Timer.Play(model.RemainingTime);
            SimpleSingleton<Game>.Instance.Notification.SetActive(NotificationType.TrainingCenter, model.State == Model.TrainState.WasTraining);
        }

        public void Check()
        {
            if (SimpleSingleton<Game>.Instance.Fighter.Model == null)
            {
                return;
            }

            Game.WaitingForServer(true);
            Spark.TrainingCheck(OnTrainingCheck);
        }

        private void OnTrainingCheck(Model.TrainStateModel state)
        {
            Game.WaitingForServer(false);
            Game.Fighter.TrainingState = state;
        }
    }
}
