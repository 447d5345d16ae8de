/*
 * Parses the server's reply to selling an inventory item: the new inventory, the wallet, and
 * whether the sold item was equipped. Fighter data comes back only when the item was equipped, and
 * it is then parsed into Data.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class SellItemResultModel : BaseModel, IMarketItemResultModel
    {
        public ItemListModel Inventory { get; set; }
        public IUseItemDataModel Data { get; set; }
        public WalletModel Wallet { get; set; }

        public bool WasEquipped;

        public static SellItemResultModel FromData(GSData data)
        {
           var res = new SellItemResultModel
            {
                Inventory = ItemListModel.FromData(data.GetGSData("inventory")),
                Wallet = WalletModel.FromData(data.GetGSData("wallet")),
            };

            // A missing flag counts as not equipped.
            var wasEquipped = data.GetBoolean("wasEquipped") ?? false;
            // Data stays null unless the item was equipped and a "data" object came back, so
            // callers must check it before use.
            if (wasEquipped)
            {
                var d = data.GetGSData("data");
                if (d != null)
                {
                    res.Data = EquipmentResultDataModel.FromData(d);
                }
            }
            res.WasEquipped = wasEquipped;

            return res;
        }
    }
}
