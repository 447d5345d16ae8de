using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// List of itens for the market or invetory component.
    /// </summary>
    public class ItemListModel : BaseModel
    {
        /// <summary>
        /// List of common itens, like potions.
        /// </summary>
        public ItemModel[] Items;
        /// <summary>
        /// List of equipment itens (headgear, boots, uniform, gloves).
        /// </summary>
        public EquipmentItemGroupModel Equipment;
        /// <summary>
        /// Flag that indicates that the next equipment should be free.
        /// </summary>
        public bool NextIsFree;
        
        /// <summary>
        /// Unencapsulate the response and creates a ItemListModel object.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static ItemListModel FromData(GSData data)
        {
            var model = new ItemListModel();
            // A missing item list becomes an empty array, unlike most lists here. Equipment may be
            // null.
            model.Items = ParseList<ItemModel>(data.GetGSDataList("items"), ItemModel.FromData) ?? new ItemModel[0];
            model.Equipment = EquipmentItemGroupModel.FromData(data.GetGSData("equipment"));
            model.NextIsFree = data.GetBoolean("nextIsFree") ?? false;
            return model;
        }
    }

    /// <summary>
    /// Common item. For instance: potion.
    /// </summary>
    public class ItemModel : BaseModel
    {
        public string ID;        
        public string Name;        
        public ItemType Type;
        /// <summary>
        /// Data specific of the item's type.
        /// </summary>
        public IItemDataModel Data;
        public PriceModel Price;

        public static ItemModel FromData(GSData data)
        {
            if(data == null)
                return null;

            var model = new ItemModel();
            // Takes the "$oid" string from the "_id" object, which must be present.
            model.ID = ParseOid(data.GetGSData("_id"));
            model.Name = data.GetString("name");
            model.Type = (ItemType)data.GetInt("type").Value;
            model.Price = PriceModel.FromData(data.GetGSData("price"));

            // Only EQUIPMENT items are accepted. Any other type throws and aborts parsing of the
            // whole list.
            switch (model.Type)
            {
                case ItemType.EQUIPMENT:
                    model.Data = EquipmentItemDataModel.FromData(data.GetGSData("data"));
                    break;            
                default:
                    throw new System.Exception("Unindentified item type: " + model.Type);
            }

            return model;
        }
    }

    /// <summary>
    /// Specific data for equipment item.
    /// </summary>
    public class EquipmentItemDataModel : BaseModel, IItemDataModel
    {
        public EquipmentType EquipmentType;
        public AttributeGroupModel Attributes;
        public int Level;
        public int Variation;
        /// <summary>
        /// Indicates the quality of the item.
        /// </summary>
        public int Power;

        public static EquipmentItemDataModel FromData(GSData data)
        {
            return new EquipmentItemDataModel()
            {
                EquipmentType = (EquipmentType)data.GetInt("type").Value,
                Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes")),
                Level = data.GetInt("level").Value,
                Variation = data.GetInt("variation").Value,
                Power = data.GetInt("power").Value
            };
        }
    }

    public class PriceModel : BaseModel
    {
        public CurrencyType Currency;
        public int Value;

        public static PriceModel FromData(GSData data)
        {
            // Both currency and value are required.
            return new PriceModel()
            {
                Currency = (CurrencyType)data.GetInt("currency").Value,
                Value = data.GetInt("value").Value
            };
        }
    }

    /// <summary>
    /// A group of itens that consists of equipment.
    /// </summary>
    public class EquipmentItemGroupModel : BaseModel
    {
        public ItemModel Headgear;
        public ItemModel Gloves;
        public ItemModel Boots;
        public ItemModel Uniform;
        /// <summary>
        /// Null when absent. Each slot may be null on its own, since ItemModel returns null for
        /// missing data.
        /// </summary>
        public static EquipmentItemGroupModel FromData(GSData data)
        {
            if(data == null)
                return null;

            return new EquipmentItemGroupModel
            {
                Headgear = ItemModel.FromData(data.GetGSData("headgear")),
                Gloves = ItemModel.FromData(data.GetGSData("gloves")),
                Boots = ItemModel.FromData(data.GetGSData("boots")),
                Uniform = ItemModel.FromData(data.GetGSData("uniform"))
            };
        }
    }
}
