/*
 * Parses the shop screen's contents: the items on sale under "market" and the player's own items
 * under "inventory", each through ItemListModel.FromData.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class ShopItemsModel : BaseModel
    {
        public ItemListModel Market;
        public ItemListModel Inventory;

        public static ShopItemsModel FromData(GSData data)
        {
            var model = new ShopItemsModel();

            model.Market = ItemListModel.FromData(data.GetGSData("market"));
            model.Inventory = ItemListModel.FromData(data.GetGSData("inventory"));

            return model;
        }
    }
}
