/*
 * Energy bar that shows the fighter's energy count against its maximum, with a countdown taken
 * from the model's remaining time. When Timer elapses it calls Controller.CheckEnergy, whose
 * result is stored on the fighter; each EnergyChanged event resets the bar and restarts the timer.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.UI;
using TMPro;
using UnityEngine;
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Timer;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.Energy {
    public class EnergyUI : ValueBar {
        public TimerController Timer;
        public EnergyController Controller;

        private void Start() {
            var game = SimpleSingleton<Game>.Instance;
            Timer.Elapsed.AddListener(Controller.CheckEnergy);
            var fighter = game.Fighter;
            fighter.EnergyChanged += OnEnergyChanged;
            // Without a loaded fighter model, the bar stays unset until the first EnergyChanged
            // event arrives.
            if (fighter.Model != null) {
                OnEnergyChanged(fighter.Model.Energy);
            }
        }

        private void OnDestroy() {
            // Unsubscribes only while a Game instance is still available.
            if (SimpleSingleton<Game>.Instance) {
                SimpleSingleton<Game>.Instance.Fighter.EnergyChanged -= OnEnergyChanged;
            }
        }
        
        private void OnEnergyChanged(EnergyModel model) {
            Setup(0, model.Max, model.Count);
            Timer.Play(model.RemainingTime);
        }

        protected override string FormatValue() {
            return string.Format(Format, Current);
        }
    }
}
