/*
 * Shows an appearance item's name on a label; the setter only updates the text and stores nothing.
 */
using EvneTec.ForgingFighters.Data;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class PhysicalItemUI : MonoBehaviour {
        public TextMeshProUGUI Label;

        public AbstractAppearanceItemData Data {
            set {
                Label.text = value.Name;
            }
        }
    }
}
