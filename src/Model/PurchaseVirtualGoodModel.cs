/*
 * Turns a GameSparks virtual good purchase response into the list of bought items and the
 * resulting wallet. The items come from the response's BoughtItems. The wallet is read from the
 * "wallet" object inside the "result" object of its script data.
 */
using GameSparks.Api.Responses;
using GameSparks.Core;
using System.Collections.Generic;

namespace EvneTec.ForgingFighters.Model
{
    public class PurchaseVirtualGoodModel : BaseModel
    {    
        public List<BoughtItemModel> BoughtItems;
        public WalletModel Wallet;

        public static PurchaseVirtualGoodModel FromData(BuyVirtualGoodResponse data)
        {
            var bi = new List<BoughtItemModel>();
            // Creates one BoughtItemModel per entry, in response order.
            foreach (var item in data.BoughtItems)
            {
                bi.Add(BoughtItemModel.FromData(item));
            }
            var result = data.ScriptData.GetGSData("result");

            return new PurchaseVirtualGoodModel
            {
                BoughtItems = bi,
                Wallet = WalletModel.FromData(result.GetGSData("wallet")),
            };
        }
    }

    /// <summary>
    /// A single purchased good: its short code and how many were bought.
    /// </summary>
    public class BoughtItemModel
    {
        public string Shortcode;
        public int Quantity;

        public static BoughtItemModel FromData(BuyVirtualGoodResponse._Boughtitem data)
        {
            var model = new BoughtItemModel();
            model.Shortcode = data.ShortCode;
            // A missing quantity counts as 0, and the value is then narrowed with an explicit cast
            // to int.
            model.Quantity = (int)(data.Quantity ?? 0);

            return model;
        }
    }
}
