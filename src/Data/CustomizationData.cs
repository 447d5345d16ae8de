/*
 * Holds the character customization catalog as a Unity asset: per-gender groups of hair, eyes and
 * mouth entries, a skin color list, and static maps from appearance and equipment slots to fixed
 * string names. Lookups by ID go through dictionaries that are built on the first call and kept
 * afterwards, so changes to the arrays after that first lookup are not seen. Every entry type
 * derives from CustomizationItemData, whose ID is the dictionary key.
 */
using System.Collections.Generic;
using EvneTec.ForgingFighters.Character.Appearance;
using EvneTec.ForgingFighters.Character.Equipment;
using UnityEngine;

namespace EvneTec.ForgingFighters.Data {
    [CreateAssetMenu(fileName = "Customization Data", menuName = "Forging Fighters/Customization/Customization Data", order = 99)]
    public class CustomizationData : ScriptableObject {
        public static readonly Dictionary<AppearanceSlot, string> AppearanceSlots = new Dictionary<AppearanceSlot, string> {
            { AppearanceSlot.HairA, "hair_a" },
            { AppearanceSlot.HairB, "hair_b" },
            { AppearanceSlot.Eyes, "eyes" },
            { AppearanceSlot.Mouth, "mouth" }
        };

        /// <summary>
        /// AppearanceController indexes this array with the gender value, so it needs one group for
        /// each gender the picker can select.
        /// </summary>
        public AppearanceItemGroup[] AppearanceItems;
        public SkinColorData[] SkinColors;

        /// <summary>
        /// Cache for GetSkinColor; stays null until the first lookup builds it.
        /// </summary>
        private Dictionary<string, SkinColorData> _skinColors;

        public static readonly Dictionary<EquipmentSlot, string> EquipmentSlots = new Dictionary<EquipmentSlot, string> {
            { EquipmentSlot.HeadgearUpper, "head_headgear_upper" },
            { EquipmentSlot.HeadgearLower, "head_headgear_lower" },
            { EquipmentSlot.HeadgearEar, "ear_headgear" },
            { EquipmentSlot.UniformRightArm, "arm_right_01_uniform" },
            { EquipmentSlot.UniformRightForearm, "arm_right_02_uniform" },
            { EquipmentSlot.UniformLeftArm, "arm_left_01_uniform" },
            { EquipmentSlot.UniformLeftForearm, "arm_left_02_uniform" },
            { EquipmentSlot.UniformRightLeg, "leg_right_01_uniform" },
            { EquipmentSlot.UniformRightShin, "leg_right_02_uniform" },
            { EquipmentSlot.UniformLeftLeg, "leg_left_01_uniform" },
            { EquipmentSlot.UniformLeftShin, "leg_left_02_uniform" },
            { EquipmentSlot.UniformTorso, "torso_uniform" },
            { EquipmentSlot.UniformPelvis, "underpants_uniform" },
            { EquipmentSlot.GloveRight, "arm_right_02_glove" },
            { EquipmentSlot.GloveLeft, "arm_left_02_glove" },
            { EquipmentSlot.BootRight, "leg_right_02_boot" },
            { EquipmentSlot.BootLeft, "leg_left_02_boot" }
        };

        /// <summary>
        /// Builds the cache from SkinColors on the first call, then returns the entry with the
        /// matching ID, or null when none matches. Two entries sharing an ID make Dictionary.Add
        /// throw during the build, and a null id makes TryGetValue throw.
        /// </summary>
        public SkinColorData GetSkinColor(string id) {
            if (_skinColors == null) {
                _skinColors = new Dictionary<string, SkinColorData>();
                foreach (var data in SkinColors) {
                    _skinColors.Add(data.ID, data);
                }
            }

            return _skinColors.TryGetValue(id, out var item) ? item : null;
        }
    }

    public class CustomizationItemData {
        public string ID;
    }
    
    public abstract class AbstractAppearanceItemData : CustomizationItemData {
        public string Name;
    }

    /// <summary>
    /// Pairs an ID and display name with the appearance part that CharacterAppearanceController
    /// assigns to the character model.
    /// </summary>
    public class AppearanceItemData<T> : AbstractAppearanceItemData where T : AppearancePart {
        public T Item;
    }

    [System.Serializable]
    public class HairItemData : AppearanceItemData<Hair> { }

    [System.Serializable]
    public class EyesItemData : AppearanceItemData<Eyes> { }

    [System.Serializable]
    public class MouthItemData : AppearanceItemData<Mouth> { }
    
    [System.Serializable]
    public class SkinColorData : CustomizationItemData {
        public Color32 Color;
    }

    [System.Serializable]
    public class AppearanceItemGroup {
        public HairItemData[] Hairs;
        public EyesItemData[] Eyes;
        public MouthItemData[] Mouths;

        private Dictionary<string, HairItemData> _hairs;
        private Dictionary<string, EyesItemData> _eyes;
        private Dictionary<string, MouthItemData> _mouths;

        public HairItemData GetHair(string id) {
            if (_hairs == null) {
                _hairs = CreateDictionary(Hairs);
            }

            return _hairs.TryGetValue(id, out var item) ? item : null;
        }

        public EyesItemData GetEyes(string id) {
            if (_eyes == null) {
                _eyes = CreateDictionary(Eyes);
            }

            return _eyes.TryGetValue(id, out var item) ? item : null;
        }

        public MouthItemData GetMouth(string id) {
            if (_mouths == null) {
                _mouths = CreateDictionary(Mouths);
            }

            return _mouths.TryGetValue(id, out var item) ? item : null;
        }

        /// <summary>
        /// Copies the array into an ID-keyed dictionary; duplicate IDs make Add throw, and a null
        /// array throws when enumerated.
        /// </summary>
        private static Dictionary<string, T> CreateDictionary<T>(T[] source) where T : CustomizationItemData {
            var d = new Dictionary<string, T>();
            foreach (var item in source) {
                d.Add(item.ID, item);
            }
            return d;
        }
    }
}
