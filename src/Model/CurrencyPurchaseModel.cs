/*
 * Converts a GameSparks BuyVirtualGoodResponse into coin counts. Currency1Added becomes
 * SilverCoins and Currency2Added becomes GoldenCoins, each 0 when not reported.
 */
using GameSparks.Api.Responses;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Response of that cash virtual good purchase.
    /// </summary>
    public class CurrencyPurchaseModel : BaseModel
    {
        public int SilverCoins;
        public int GoldenCoins;

        public static CurrencyPurchaseModel FromData(BuyVirtualGoodResponse data)
        {
            return new CurrencyPurchaseModel()
            {
                SilverCoins = (int)(data.Currency1Added ?? 0),
                GoldenCoins = (int)(data.Currency2Added ?? 0)
            };
        }
    }
}
