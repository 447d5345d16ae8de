/*
 * Parses the result of spending attribute points: the updated attribute group and the free points
 * left, defaulting to 0 when absent.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    public class AttributePurchasingModel : BaseModel
    {
        public AttributeGroupModel Attributes;
        public int FreeAttributePoints;

        public static AttributePurchasingModel FromData(GSData data)
        {            
            // Attributes becomes null when "attributes" is missing, because
            // AttributeGroupModel.FromData returns null for null data.
            return new AttributePurchasingModel
            {
                Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes")),
                FreeAttributePoints = data.GetInt("freeAttributePoints") ?? 0
            };
        }
    }
}
