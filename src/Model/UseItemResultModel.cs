/*
 * Parses the server's reply to using an inventory item, and defines the equipment result that the
 * purchase and sell replies share. UseItemResultModel reads the new inventory first, then picks a
 * data model by the used item's type. EquipmentResultDataModel carries the fighter's attributes
 * and equipment after the change.
 */
using GameSparks.Core;
using System;

namespace EvneTec.ForgingFighters.Model
{
    public class UseItemResultModel : BaseModel, IUseItemResultModel
    {
        public ItemListModel Inventory { get; set; }
        public IUseItemDataModel Data { get; set; }

        public static UseItemResultModel FromData(GSData data)
        {
            var res = new UseItemResultModel
            {
                Inventory = ItemListModel.FromData(data.GetGSData("inventory")),
            };
            // The key must be present for the cast to succeed.
            var type = (ItemType)data.GetInt("usedItemType");
            // Equipment is the only handled type; any other value throws, and the inventory parsed
            // above is lost with it.
            switch (type)
            {
                case ItemType.EQUIPMENT:
                    res.Data = EquipmentResultDataModel.FromData(data.GetGSData("data"));
                    break;

                default: throw new Exception("Invalid item type: " + type);
            }

            return res;
        }
    }

    public class EquipmentResultDataModel : BaseModel, IUseItemDataModel
    {
        public AttributeGroupModel Attributes;
        public EquipmentGroupModel Equipment;

        public static EquipmentResultDataModel FromData(GSData data)
        {
            return new EquipmentResultDataModel
            {
                Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes")),
                Equipment = EquipmentGroupModel.FromData(data.GetGSData("equipment")),
            };
        }

        /// <summary>
        /// Formats both parts through their own ToString output.
        /// </summary>
        public override string ToString()
        {
            return $"attributes: {Attributes}, equipment: {Equipment}";
        }
    }
}
