/*
 * Tracks which origin the player has chosen from the creation model and raises
 * SelectedOriginChanged with that origin on every change. Setting Model picks a random start
 * without counting it; PreviousOrigin and NextOrigin wrap around the list and count each step in
 * CreationAnalytics.
 */
using System;
using EvneTec.ForgingFighters.Events;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class OriginController : MonoBehaviour {
        private FighterCreationModel _model;
        private int _selectedOriginIndex;
        public FighterCreationAnalytics CreationAnalytics;

        public FighterCreationModel Model {
            set {
                _model = value;
                SelectedOriginIndex = UnityEngine.Random.Range(0, _model.Origins.Length);
            }
        }

        public int SelectedOriginIndex {
            get => _selectedOriginIndex;
            private set {
                _selectedOriginIndex = value;
                // Null-conditional because the event field has no initializer.
                SelectedOriginChanged?.Invoke(_model.Origins[value]);
            }
        }

        public void PreviousOrigin() {
            // Adding Length keeps the operand non-negative: with 4 origins, index 0 goes to (4 + 0
            // - 1) % 4 = 3.
            SelectedOriginIndex = (_model.Origins.Length + _selectedOriginIndex - 1) % _model.Origins.Length;
            CreationAnalytics.ChangedOrigin++;
        }

        public void NextOrigin() {
            SelectedOriginIndex = (_selectedOriginIndex + 1) % _model.Origins.Length;
            CreationAnalytics.ChangedOrigin++;
        }

        [Serializable]
        public class SelectedOriginChangeEvent : UnityEvent<OriginModel> { }
        
        [Space]
        public SelectedOriginChangeEvent SelectedOriginChanged;
    }
}
