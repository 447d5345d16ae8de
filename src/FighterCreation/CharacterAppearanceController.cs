/*
 * Shows the customization preview on one of two character models, one per gender. Start equips
 * each model with default equipment; a gender change picks the visible model and an appearance
 * change copies the chosen items onto it.
 */
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Model;
using UnityEngine;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class CharacterAppearanceController : MonoBehaviour {
        private CharacterModel _character;
        public CharacterModel[] Characters;

        private void Start() {
            // The first model gets male equipment and every later one female, so Characters must
            // be ordered by gender.
            var gender = Gender.Male;
            foreach (var character in Characters) {
                character.Headgear = AssetLoader.LoadEquipment(gender, EquipmentType.Headgear, 0, 0);
                character.Gloves = AssetLoader.LoadEquipment(gender, EquipmentType.Gloves, 0, 0);
                character.Boots = AssetLoader.LoadEquipment(gender, EquipmentType.Boots, 0, 0);
                character.Uniform = AssetLoader.LoadEquipment(gender, EquipmentType.Uniform, 0, 0);
                gender = Gender.Female;
            }
        }

        /// <summary>
        /// Needs OnGenderChanged to have run first, since _character starts null.
        /// </summary>
        public void OnAppearanceChanged(Appearance appearance) {
            _character.Hair = appearance.Hair.Item;
            _character.Eyes = appearance.Eyes.Item;
            _character.Mouth = appearance.Mouth.Item;
            _character.SkinColor = appearance.SkinColor.Color;
            CharacterCustomizer.Apply(_character, false);
        }
        
        public void OnGenderChanged(int gender) {
            _character = Characters[gender];
            _character.gameObject.SetActive(true);
            // (gender + 1) % 2 names the other model: 0 hides 1 and 1 hides 0, which relies on
            // exactly two entries.
            Characters[(gender + 1) % 2].gameObject.SetActive(false);
        }
    }
}
