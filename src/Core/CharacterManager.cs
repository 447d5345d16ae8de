/*
 * Sits between the fighter controller and the character pool, making sure equipment has all four
 * slots filled before any character is spawned or re-dressed. ValidateEquipment fills gaps with
 * shared default pieces. The spawn and update methods store the validated group back on the model
 * before forwarding to CharacterPool. Fighter is assigned by Game.Start and must be set before
 * SpawnFighter or UpdateFighterEquipment.
 */
using DG.Tweening;
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Serialization;

namespace EvneTec.ForgingFighters.Core
{
    public class CharacterManager : MonoBehaviour
    {
        public FighterController Fighter;
        public CustomizationData CustomizationData;
        public CharacterPool CharacterPool;
        
        /// <summary>
        /// Shared by every caller: ValidateEquipment hands out these same instances, so changing
        /// one changes it everywhere it was used.
        /// </summary>
        public static readonly EquipmentGroupModel DefaultEquipment = new EquipmentGroupModel
        {
            Headgear = new EquipmentModel{Attributes = new AttributeGroupModel()},
            Gloves = new EquipmentModel{Attributes = new AttributeGroupModel()},
            Boots = new EquipmentModel{Attributes = new AttributeGroupModel()},
            Uniform = new EquipmentModel{Attributes = new AttributeGroupModel()},
        };

        /// <summary>
        /// Mutates and returns the given group; e.g. a group with only Gloves null gets
        /// DefaultEquipment.Gloves and keeps its other three pieces, while a null group returns
        /// DefaultEquipment itself.
        /// </summary>
        public static EquipmentGroupModel ValidateEquipment(EquipmentGroupModel equipment)
        {
            if (equipment == null)
            {
                return DefaultEquipment;
            }
            if (equipment.Headgear == null)
            {
                equipment.Headgear = DefaultEquipment.Headgear;
            }
            if (equipment.Gloves == null)
            {
                equipment.Gloves = DefaultEquipment.Gloves;
            }
            if (equipment.Boots == null)
            {
                equipment.Boots = DefaultEquipment.Boots;
            }
            if (equipment.Uniform == null)
            {
                equipment.Uniform = DefaultEquipment.Uniform;
            }
            return equipment;
        }

        public CharacterModel SpawnFighter(Transform parent)
        {
            Fighter.Model.Equipment = ValidateEquipment(Fighter.Model.Equipment);
            // Passes false, so a reused fighter instance keeps its current look.
            return CharacterPool.SpawnFighter(Fighter, parent, false);
        }
        
        public void UpdateFighterEquipment(EquipmentGroupModel equipment, AttributeGroupModel attributes)
        {
            Fighter.Model.Equipment = ValidateEquipment(equipment);
            Fighter.Attributes = attributes;
            CharacterPool.UpdateFighterEquipment(Fighter);
        }
        
        public CharacterModel SpawnOpponent(BattleFighter fighter, Transform parent)
        {
            fighter.Equipment = ValidateEquipment(fighter.Equipment);
            return CharacterPool.SpawnOpponent(fighter, parent);
        }

        public void UnspawnFighter()
        {
            // Unity's object test is also false for a destroyed pool, so these calls do nothing
            // during teardown.
            if (CharacterPool)
            {
                CharacterPool.UnspawnFighter();
            }
        }

        public void UnspawnOpponent()
        {
            if (CharacterPool)
            {
                CharacterPool.UnspawnOpponent();
            }
        }
    }
}
