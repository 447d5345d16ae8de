/*
 * Holds one character's skeleton, source material and chosen look for CharacterCustomizer.Apply,
 * plus results such as the repacked atlas and the portrait. Only SourceMaterial and Animation are
 * serialized; everything else is set at runtime.
 */
using System;
using EvneTec.ForgingFighters.Character.Appearance;
using EvneTec.ForgingFighters.Character.Equipment;
using Spine.Unity;
using UnityEngine;
using Skin = Spine.Skin;

namespace EvneTec.ForgingFighters.Character {
    public class CharacterModel : MonoBehaviour {
        public Material SourceMaterial;
        
        public SkeletonAnimation Animation;

        [NonSerialized]
        public Color SkinColor;
        
        [NonSerialized]
        public Hair Hair;
        
        [NonSerialized]
        public Eyes Eyes;
        
        [NonSerialized]
        public Mouth Mouth;

        [NonSerialized]
        public EquipmentData Headgear;
        
        [NonSerialized]
        public EquipmentData Gloves;
        
        [NonSerialized]
        public EquipmentData Boots;
        
        [NonSerialized]
        public EquipmentData Uniform;

        /// <summary>
        /// Set only when Apply repacks, together with RuntimeMaterial.
        /// </summary>
        [NonSerialized]
        public Texture2D RuntimeAtlas;

        [NonSerialized]
        public Material RuntimeMaterial;

        [NonSerialized]
        public Skin CustomSkin;
        
        /// <summary>
        /// FighterStatusUI waits for this to become non-null before showing the portrait.
        /// </summary>
        [NonSerialized]
        public Sprite Picture;
    }
}
