/*
 * Parses the server's reply to buying a market item: the refreshed market and inventory lists, the
 * wallet after payment, and result data chosen by the purchased item's type.
 */
using GameSparks.Core;
using System;

namespace EvneTec.ForgingFighters.Model
{
    public class PurchaseItemResultModel : BaseModel, IMarketItemResultModel
    {
        public ItemListModel Inventory { get; set; }
        public IUseItemDataModel Data { get; set; }
        public WalletModel Wallet { get; set; }

        public ItemListModel Market;

        public static PurchaseItemResultModel FromData(GSData data)
        {
            var res = new PurchaseItemResultModel
            {
                Market = ItemListModel.FromData(data.GetGSData("market")),
                Inventory = ItemListModel.FromData(data.GetGSData("inventory")),
                Wallet = WalletModel.FromData(data.GetGSData("wallet")),
            };

            // The cast needs the key to be present.
            var type = (ItemType)data.GetInt("purchasedItemType");
            // Only equipment purchases are handled; any other type throws, and the lists already
            // parsed above are discarded with it. The equipment data carries the fighter's
            // attributes and equipment after the purchase.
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
}
