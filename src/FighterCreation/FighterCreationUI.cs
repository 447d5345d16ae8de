/*
 * Checks the typed name before asking the controller to create the fighter.
 */
using EvneTec.Infra.Core;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class FighterCreationUI : MonoBehaviour {
        public FighterCreationController Controller;
        public TMP_InputField NameField;
        
        public void CreateFighter() {
            var fighterName = NameField.text;
            if (string.IsNullOrEmpty(fighterName)) {
                Flipflop.Popup.ShowError("Please provide a name for your fighter.");
                return;
            }
            // The first check keeps Trim from running on null; the second rejects names made only
            // of whitespace, such as "   ", which trims to empty. Names are sent trimmed, so "
            // Bob " becomes "Bob".
            fighterName = fighterName.Trim();
            if (string.IsNullOrEmpty(fighterName)) {
                Flipflop.Popup.ShowError("Please provide a name for your fighter.");
                return;
            }
            Controller.CreateFighter(fighterName);
        }
    }
}
