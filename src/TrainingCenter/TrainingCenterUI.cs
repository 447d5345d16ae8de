/*
 * Training center screen. Clicking an attribute button opens a confirmation popup, and confirming
 * calls Controller.Train. Each training-state change from the fighter refreshes the TrainPanel; a
 * WasTraining state also opens the completion popup, whose closing calls
 * Controller.FinishTraining. Enter and Exit call the controller before the base screen logic.
 */
using System.Collections;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Notification;
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.TrainingCenter
{
    public class TrainingCenterUI : LoungeScreen
    {
        public TrainingCenterController Controller;
        public TrainingConfirmationPopup TrainingConfirmationPopup;
        public TrainingCompletePopup TrainingCompletePopup;

        [Space]
        public TrainPanel Panel;
        
        private IEnumerator Start()
        {
            var fighter = SimpleSingleton<Game>.Instance.Fighter;
            fighter.TrainingStateChanged += OnTrainingStateChanged;
            Panel.Model = fighter.Model.TrainingState;

            foreach (var button in Panel.Buttons)
            {
                // Each iteration's button is captured separately, so every listener starts
                // training for its own attribute.
                button.Button.onClick.AddListener(() =>
                {
                    StartTraining(button.Attribute);
                });
            }
            
            // Waits until TrainingCenterController.Start has loaded its Model before the first
            // full refresh, which may open the completion popup.
            while (Controller.Model == null)
            {
                yield return null;
            }

            OnTrainingStateChanged(fighter.Model.TrainingState);
        }

        private void OnDestroy()
        {
            // Removes the handler added in Start, so the fighter no longer calls into a destroyed
            // screen.
            SimpleSingleton<Game>.Instance.Fighter.TrainingStateChanged -= OnTrainingStateChanged;
        }

        private void StartTraining(FighterAttribute attribute)
        {
            var popup = Flipflop.Popup.Show(TrainingConfirmationPopup);
            
            popup.SetAttribute(attribute, FindIcon(attribute));
            
            popup.OptionSelected += delegate(bool confirm)
            {
                if (confirm)
                {
                    Controller.Train(attribute);
                }
            };
        }

        public void OnTrainingStateChanged(TrainStateModel model)
        {
            if (model.State == TrainState.WasTraining)
            {
                var popup = Flipflop.Popup.Show(TrainingCompletePopup);
                popup.SetIcon(FindIcon(model.Attribute));
                popup.OnClose.AddListener(Controller.FinishTraining);
            }
            
            Panel.Model = model;
        }

        private Sprite FindIcon(FighterAttribute attribute)
        {
            foreach (var button in Panel.Buttons)
            {
                if (button.Attribute == attribute)
                {
                    return button.Icon.sprite;
                }
            }

            // Returns null when no button has this attribute; the popups then receive a null
            // sprite.
            return null;
        }

        public override void Enter()
        {
            Controller.Enter();
            base.Enter();
        }

        public override void Exit()
        {
            Controller.Exit();
            base.Exit();
        }
    }
}
