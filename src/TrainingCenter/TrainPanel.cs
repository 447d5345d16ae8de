/*
 * Shows either the attribute-choice panel or the in-training panel, depending on the assigned
 * TrainStateModel. While training, it shows the icon of the matching TrainButton. Start points the
 * countdown label at the game's TrainingCenter timer.
 */
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Timer;
using EvneTec.Infra.Singleton;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.TrainingCenter
{
    public class TrainPanel : MonoBehaviour
    {
        [Header("Not Training Panel")] public GameObject NotTrainingPanel;
        public TrainButton[] Buttons;

        [Header("Training Panel")] public GameObject TrainingPanel;
        public Image TrainingAttributeIcon;
        public TimerUI RemainingTimer;

        private void Start()
        {
            RemainingTimer.Timer = SimpleSingleton<Core.Game>.Instance.TrainingCenter.Timer;
        }

        public TrainStateModel Model
        {
            set
            {
                var isTraining = value.State == TrainState.Training;
                TrainingPanel.SetActive(isTraining);
                NotTrainingPanel.SetActive(!isTraining);

                if (isTraining)
                {
                    // Every button is checked, so with duplicate attributes the last match's icon
                    // wins. With no match, the previous sprite stays.
                    foreach (var button in Buttons)
                    {
                        if (button.Attribute != value.Attribute)
                        {
                            continue;
                        }

                        TrainingAttributeIcon.sprite = button.Icon.sprite;
                    }

                    TrainingAttributeIcon.SetNativeSize();
                }
            }
        }
    }
}
