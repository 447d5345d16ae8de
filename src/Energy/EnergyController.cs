/*
 * Requests the fighter's energy through Spark and, when the callback delivers it, stores the model
 * on the Game singleton's Fighter.Energy.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Singleton;
using UnityEngine;

namespace EvneTec.ForgingFighters.Energy {
    public class EnergyController : MonoBehaviour {
        public void CheckEnergy() {
            Spark.CheckEnergy(OnEnergyReceived);
        }
        
        private void OnEnergyReceived(EnergyModel model) {
            SimpleSingleton<Game>.Instance.Fighter.Energy = model;
        }
    }
}
