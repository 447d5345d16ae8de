/*
 * Parses the four equipment slots, returning null for absent data.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// A group with all four types of equipment.
    /// </summary>
    public class EquipmentGroupModel : BaseModel
    {
        public EquipmentModel Headgear;
        public EquipmentModel Gloves;
        public EquipmentModel Boots;
        public EquipmentModel Uniform;

        public static EquipmentGroupModel FromData(GSData data)
        {
            if(data == null)
                return null;

            // Each slot is null when its key is missing, since EquipmentModel.FromData returns
            // null for null data.
            return new EquipmentGroupModel
            {
                Headgear = EquipmentModel.FromData(data.GetGSData("headgear")),
                Gloves = EquipmentModel.FromData(data.GetGSData("gloves")),
                Boots = EquipmentModel.FromData(data.GetGSData("boots")),
                Uniform = EquipmentModel.FromData(data.GetGSData("uniform"))
            };
        }
    }
}
