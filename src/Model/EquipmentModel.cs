using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Equiment utilized by the player. Also known as variation
    /// and refered as gear.
    /// </summary>
    public class EquipmentModel : BaseModel
    {
        public int Level;
        public int Variation;
        public AttributeGroupModel Attributes;

        /// <summary>
        /// Returns null for an empty slot. Level and variation are required when the slot is
        /// present.
        /// </summary>
        public static EquipmentModel FromData(GSData data)
        {
            if(data == null)
                return null;

            return new EquipmentModel
            {
                Level = data.GetInt("level").Value,
                Variation = data.GetInt("variation").Value,
                Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes"))
            };
        }
    }
}
