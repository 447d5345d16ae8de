/*
 * Displays an origin's name, description and attributes whenever the selected origin changes; the
 * attribute group receives the model's attributes directly.
 */
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.Model;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class OriginUI : MonoBehaviour {
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI DescriptionLabel;
        public AttributeGroupUI Attributes;

        public void OnOriginChanged(OriginModel model) {
            NameLabel.text = model.Name;
            DescriptionLabel.text = model.Description;
            Attributes.Model = model.Attributes;
        }
    }
}
