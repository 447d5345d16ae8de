/*
 * Binds the gender toggles to AppearanceController, forwarding a newly selected toggle as the new
 * gender.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class GenderUI : MonoBehaviour {
        public AppearanceController Controller;
        public Toggle[] Toggles;

        public int _selected;
        public int Selected {
            get => _selected;
            set {
                // _selected is updated before isOn, so the onValueChanged callback this raises
                // sees the index already selected and does not set Controller.Gender again.
                if (_selected == value && Toggles[value].isOn) {
                    return;
                }
                _selected = value;
                Toggles[value].isOn = true;
            }
        }

        private void Start() {
            for (var i = 0; i < Toggles.Length; i++) {
                // Copies i per iteration; a lambda capturing the loop variable itself would see
                // its final value, Toggles.Length.
                var index = i;
                Toggles[i].onValueChanged.AddListener((selected) => OnToggleSelectionChanged(index, selected));
            }
        }

        public void OnToggleSelectionChanged(int index, bool selected) {
            if (index == _selected || !selected) {
                return;
            }
            Controller.Gender = index;
        }
    }
}
