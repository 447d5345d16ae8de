/*
 * Builds a character's look on its Spine skeleton by cloning placeholder attachments from the skin
 * named "template". Skin-coloured regions are tinted, and hair, eyes, mouth and worn equipment get
 * their sprites swapped in. All clones go into one custom skin. That skin is applied directly, or
 * merged with the default skin and repacked into one atlas and material stored on the
 * CharacterModel.
 */
using EvneTec.ForgingFighters.Character.Appearance;
using EvneTec.ForgingFighters.Character.Equipment;
using EvneTec.ForgingFighters.Data;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules.AttachmentTools;
using UnityEngine;

namespace EvneTec.ForgingFighters.Character {
    public static class CharacterCustomizer {
        const string TemplateSkinName = "template";
        
        const string SkinSuffix = "_skin";
        const string SkinPlaceholderName = "skin_color";
        
        const string AppearancePlaceholderName = "type";
        const string EquipmentPlaceholderName = "equipment";

        public static void Apply(CharacterModel character, bool repack) {
            var animation = character.Animation;
            
            var skeleton = animation.skeleton;
            
            var templateSkin = skeleton.Data.FindSkin(TemplateSkinName);
            
            // An existing CustomSkin is added to; a freshly made skin is not stored back on the
            // model.
            var customSkin = character.CustomSkin ?? new Skin("Custom Skin");
            
            SetSkinColor(skeleton, templateSkin, customSkin, character.SkinColor);

            var headgear = character.Headgear;

            var mustAttachHair = true;
            var mustAttachEyes = true;
            var mustAttachMouth = true;

            // Headgear can hide face parts: either hair slot hides all hair, and a hidden part is
            // simply not attached.
            if (headgear != null && headgear.HiddenSlots != null) {
                foreach (var slot in headgear.HiddenSlots) {
                    switch (slot) {
                        case AppearanceSlot.HairA:
                        case AppearanceSlot.HairB:
                            mustAttachHair = false;
                            break;
                        case AppearanceSlot.Eyes:
                            mustAttachEyes = false;
                            break;
                        case AppearanceSlot.Mouth:
                            mustAttachMouth = false;
                            break;
                    }
                }
            }

            var color = Color.white;
            
            // Hair, Eyes and Mouth are not null-checked, so each must be set unless the headgear
            // hides it.
            if (mustAttachHair)
                SetAppearance(skeleton, templateSkin, customSkin, character.SourceMaterial, character.Hair, color);
            
            if (mustAttachEyes)
                SetAppearance(skeleton, templateSkin, customSkin, character.SourceMaterial, character.Eyes, color);
            
            if (mustAttachMouth)
                SetAppearance(skeleton, templateSkin, customSkin, character.SourceMaterial, character.Mouth, color);

            // Equipment goes on after the face parts, in the order headgear, gloves, boots,
            // uniform. Two pieces mapped to the same slot leave the later one, since SetAttachment
            // replaces the entry under the same slot and placeholder.
            if (headgear != null)
                Equip(skeleton, templateSkin, customSkin, character.SourceMaterial, headgear, color);
            
            if (character.Gloves != null)
                Equip(skeleton, templateSkin, customSkin, character.SourceMaterial, character.Gloves, color);
            
            if (character.Boots != null)
                Equip(skeleton, templateSkin, customSkin, character.SourceMaterial, character.Boots, color);
            
            if (character.Uniform != null) 
                Equip(skeleton, templateSkin, customSkin, character.SourceMaterial, character.Uniform, color);
            
            if (repack) {
                // Combines default and custom attachments, so the repacked skin is complete on its
                // own.
                var newSkin = new Skin("Repacked Skin");
         
                newSkin.Append(skeleton.Data.DefaultSkin);
                newSkin.Append(customSkin);
         
                // Packs all regions into one texture at most 1024 pixels a side, with 2 pixels of
                // padding, RGBA32 and no mipmaps. The new material and atlas are written to the
                // model.
                newSkin = newSkin.GetRepackedSkin("Repacked Skin", character.SourceMaterial, out character.RuntimeMaterial, out character.RuntimeAtlas, 1024, 2, TextureFormat.RGBA32, false);
         
                skeleton.SetSkin(newSkin);
            } else {
                // Without repacking, slots the custom skin lacks fall back to the default skin,
                // and each sprite keeps its own texture.
                skeleton.SetSkin(customSkin);
            }
            
            // Resets slots to the new skin's setup attachments; Update(0) applies them without
            // advancing the animation.
            skeleton.SetSlotsToSetupPose();
            animation.Update(0);
        }

        static void SetSkinColor(Skeleton skeleton, Skin templateSkin, Skin targetSkin, Color color) {
            var slots = skeleton.Slots;

            var index = 0;

            // index counts every slot, not only the matching ones, so it stays equal to the slot's
            // index in the skeleton.
            foreach (var slot in slots) {
                if (slot.Data.Name.EndsWith(SkinSuffix)) {
                    SetRegionColor(index, templateSkin, targetSkin, color);
                }

                index++;
            }
        }

        static void SetRegionColor(int index, Skin templateSkin, Skin targetSkin, Color color) {
            // Each slot ending in "_skin" needs a "skin_color" attachment in the template skin.
            // The tinted clone is stored under the same slot and name.
            var attachment = templateSkin.GetAttachment(index, SkinPlaceholderName);
            
            var newRegion = attachment.GetClone(false) as RegionAttachment;
            
            newRegion.SetColor(color);
            
            targetSkin.SetAttachment(index, SkinPlaceholderName, newRegion);
        }

        static void SetAppearance(Skeleton skeleton, Skin templateSkin, Skin targetSkin, Material sourceMaterial, 
            AppearancePart appearance, Color color) {
            var slotsMap = CustomizationData.AppearanceSlots;
            
            foreach (var attachment in appearance.Attachments) {
                Attach(skeleton, templateSkin, targetSkin, sourceMaterial, attachment.Sprite, 
                    slotsMap[attachment.Slot], AppearancePlaceholderName, color);
            }
        }

        static void Equip(Skeleton skeleton, Skin templateSkin, Skin targetSkin, Material sourceMaterial,
            EquipmentData equipment, Color color) {
            // Works like SetAppearance, but slot names come from the equipment map and clones go
            // under the "equipment" placeholder.
            var slotsMap = CustomizationData.EquipmentSlots;
            
            foreach (var attachment in equipment.Attachments) {
                Attach(skeleton, templateSkin, targetSkin, sourceMaterial, attachment.Sprite, 
                    slotsMap[attachment.Slot], EquipmentPlaceholderName, color);
            }
        }

        static void Attach(Skeleton skeleton, Skin templateSkin, Skin targetSkin, Material sourceMaterial, 
            Sprite sprite, string slot, string placeholder, Color color) {
            // The template placeholder at this slot is cloned with the sprite as its image,
            // keeping the placeholder's placement. The clone is stored in the target skin under
            // the same slot and placeholder.
            var index = skeleton.FindSlotIndex(slot);
            
            var attachment = templateSkin.GetAttachment(index, placeholder);

            var newRegion = attachment.GetRemappedClone(sprite, sourceMaterial, true, true, false) as RegionAttachment;
            
            newRegion.SetColor(color);
            
            targetSkin.SetAttachment(index, placeholder, newRegion);
        }
    }
}
