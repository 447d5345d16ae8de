/*
 * Mirrors an Appearance onto the picker widgets: it selects the gender toggle, shows each item's
 * name and tints the skin color swatch.
 */
using UnityEngine;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class AppearanceUI : MonoBehaviour {
        public GenderUI Gender;
        public SkinColorUI SkinColor;
        public PhysicalItemUI Hair;
        public PhysicalItemUI Eyes;
        public PhysicalItemUI Mouth;
        
        public void OnAppearanceChanged(Appearance appearance) {
            Gender.Selected = appearance.Gender;
            Hair.Data = appearance.Hair;
            Eyes.Data = appearance.Eyes;
            Mouth.Data = appearance.Mouth;
            SkinColor.Color = appearance.SkinColor;
        }
    }
}
