/*
 * Builds, dresses and places the Spine characters shown on screen: one fighter instance that is
 * kept and reused, and one opponent that is built on each spawn and destroyed on unspawn. Spawning
 * creates an instance from the gender-indexed prefab and applies appearance and equipment through
 * ApplyCustomization. It then parents the instance under the caller's transform and resets its
 * local transform. Every customization pass ends in CharacterCustomizer.Apply and a photo whose
 * callback swaps the stored sprite. Unspawning the opponent unloads its assets using the
 * BattleFighter kept by SpawnOpponent.
 */
using System;
using DG.Tweening;
using Spine.Unity;
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Model;
using UnityEngine;

namespace EvneTec.ForgingFighters.Character
{
    public class CharacterPool : MonoBehaviour
    {
        public CustomizationData CustomizationData;
        public CharacterPhotoCamera PhotoCamera;
        /// <summary>
        /// Indexed by (int)Gender in CreateCharacter, so element order must follow the Gender
        /// enum's values.
        /// </summary>
        [Space] public CharacterModel[] CharacterPrefabs;

        //Character pool
        private CharacterModel _fighterCharacter;
        private CharacterModel _opponentCharacter;

        //Character models
        private BattleFighter _opponentModel;

        //Characater pool
        public CharacterModel Fighter { get { return _fighterCharacter; } }
        public CharacterModel Opponent { get { return _opponentCharacter; } }
        public bool HasFighter { get { return _fighterCharacter != null; } }

        //Fighter
        public CharacterModel SpawnFighter(FighterController fighter, Transform parent, bool forceApplyCustomization)
        {
            // The fighter is built once; later spawns reuse it and redo customization only when
            // forceApplyCustomization is true, otherwise keeping its last look.
            if (_fighterCharacter == null)
            {
                _fighterCharacter = CreateCharacter(fighter.Info.Appearance, fighter.Model.Equipment, fighter.Model.HideHeadgear, "Fighter");
            }
            else if (forceApplyCustomization)
            {
                ApplyCustomization(fighter.Info.Appearance, fighter.Model.Equipment, fighter.Model.HideHeadgear, _fighterCharacter);
            }
            SetupCharacter(_fighterCharacter, parent);
            return _fighterCharacter;
        }
        
        /// <summary>
        /// Places the character at the parent's origin with no rotation and unit scale, whatever it
        /// carried before, and reactivates it after UnspawnFighter hid it.
        /// </summary>
        private void SetupCharacter(CharacterModel character, Transform parent)
        {
            Transform characterTransform = character.transform;
            characterTransform.SetParent(parent);
            characterTransform.localPosition = Vector3.zero;
            characterTransform.localRotation = Quaternion.identity;
            characterTransform.localScale = Vector3.one;
            character.gameObject.SetActive(true);
        }

        /// <summary>
        /// Re-dresses the existing fighter without touching skin, hair, eyes or mouth, then
        /// rebuilds and re-photographs it; throws if SpawnFighter has not run yet.
        /// </summary>
        public void UpdateFighterEquipment(FighterController fighter)
        {
            if (_fighterCharacter == null)
            {
                throw new Exception("There is no fighter character. Call SpawnFighter first");
            }
            SetupEquipment(_fighterCharacter, fighter.Info.Appearance.Gender, fighter.Model.Equipment, fighter.Model.HideHeadgear);
            CharacterCustomizer.Apply(_fighterCharacter, true);
            TakePicture(_fighterCharacter);
        }

        private void SetupEquipment(CharacterModel character, Gender gender, EquipmentGroupModel equipment, bool hideHeadgear)
        {
            // With hideHeadgear the slot is null and no headgear asset is loaded.
            character.Headgear  = hideHeadgear? null: AssetLoader.LoadEquipment(gender, EquipmentType.Headgear, equipment.Headgear.Level, equipment.Headgear.Variation);
            character.Gloves    = AssetLoader.LoadEquipment(gender, EquipmentType.Gloves, equipment.Gloves.Level, equipment.Gloves.Variation);
            character.Boots     = AssetLoader.LoadEquipment(gender, EquipmentType.Boots, equipment.Boots.Level, equipment.Boots.Variation);
            character.Uniform   = AssetLoader.LoadEquipment(gender, EquipmentType.Uniform, equipment.Uniform.Level, equipment.Uniform.Variation);
        }

        //Opponent
        public CharacterModel SpawnOpponent(BattleFighter fighter, Transform parent)
        {
            // A new instance every call; the BattleFighter is kept because UnspawnOpponent needs
            // its equipment, gender and voice to unload assets.
            _opponentCharacter = CreateCharacter(fighter.Appearance, fighter.Equipment, fighter.HideHeadgear, "Opponent");
            _opponentModel = fighter;
            SetupCharacter(_opponentCharacter, parent);
            return _opponentCharacter;
        }

        private CharacterModel CreateCharacter(AppearanceModel appearance, EquipmentGroupModel equipment, bool hideHeadgear, string name)
        {
            Gender gender = appearance.Gender;
            CharacterModel character = Instantiate(CharacterPrefabs[(int)gender]);
            character.name = name;
            ApplyCustomization(appearance, equipment, hideHeadgear, character);
            return character;
        }

        private void ApplyCustomization(AppearanceModel appearance, EquipmentGroupModel equipment, bool hideHeadgear, CharacterModel character)
        {
            Gender gender = appearance.Gender;
            // Indexed by the gender's integer value, like CharacterPrefabs.
            AppearanceItemGroup appearanceItems = CustomizationData.AppearanceItems[(int)gender];
            character.SkinColor = CustomizationData.GetSkinColor(appearance.SkinColor).Color;
            character.Hair = appearanceItems.GetHair(appearance.Hair).Item;
            character.Eyes = appearanceItems.GetEyes(appearance.Eyes).Item;
            character.Mouth = appearanceItems.GetMouth(appearance.Mouth).Item;
            SetupEquipment(character, gender, equipment, hideHeadgear);
            // Runs after every field is assigned, so the photo taken next shows the finished
            // character.
            CharacterCustomizer.Apply(character, true);
            TakePicture(character);
        }
        
        private void TakePicture(CharacterModel model)
        {
            PhotoCamera.TakePicture(model.Animation, texture =>
            {
                // The previous photo is replaced, so its sprite and texture are released.
                if (model.Picture != null)
                {
                    Destroy(model.Picture.texture);
                    Destroy(model.Picture);
                }
                // Pivot Vector2.zero is the bottom-left corner and 100 pixels make one world unit;
                // e.g. a 256×256 texture gives a 2.56-unit sprite.
                model.Picture = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero, 100f);
                // Queues the looping idle animation on track 0 after whatever is playing, with no
                // delay.
                model.Animation.AnimationState.AddAnimation(0, ActionAnimation.Animations[ActionID.Idle].Name, true, 0);
            });
        }

        public void UnspawnFighter()
        {
            if (_fighterCharacter == null)
            {
                return;
            }

            // Kept for reuse: moved back under the pool and hidden rather than destroyed.
            _fighterCharacter.transform.SetParent(transform);
            _fighterCharacter.gameObject.SetActive(false);
            // Clearing tracks and resetting to setup pose lets the next spawn start from a neutral
            // pose, not the last frame shown.
            _fighterCharacter.Animation.state.ClearTracks();
            _fighterCharacter.Animation.skeleton.SetToSetupPose();
        }

        public void UnspawnOpponent()
        {
            if (_opponentCharacter == null)
            {
                return;
            }

            EquipmentGroupModel equipment = _opponentModel.Equipment;
            Gender gender = _opponentModel.Appearance.Gender;

            if (equipment.Headgear != null)
            {
                AssetLoader.UnloadEquipment(gender, equipment.Headgear.Level);
            }
            if (equipment.Gloves != null)
            {
                AssetLoader.UnloadEquipment(gender, equipment.Gloves.Level);
            }
            if (equipment.Boots != null)
            {
                AssetLoader.UnloadEquipment(gender, equipment.Boots.Level);
            }
            if (equipment.Uniform != null)
            {
                AssetLoader.UnloadEquipment(gender, equipment.Uniform.Level);
            }
            AssetLoader.UnloadVoices(gender, _opponentModel.Voice);

            // Both references are cleared afterwards, so a second call returns at the null check.
            Destroy(_opponentCharacter.gameObject);
            _opponentCharacter = null;
            _opponentModel = null;
        }
    }
}
