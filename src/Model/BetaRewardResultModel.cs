/*
 * Parses the reply to claiming the beta reward: the updated wallet and the items earned.
 * EarnedItems is null when "earnedItems" is absent.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Data received when the user claims the beta test reward.
    /// </summary>
    public class BetaRewardResultModel : BaseModel
    {
        public WalletModel Wallet;
        public BetaRewardVirtualGoodModel[] EarnedItems;

        public static BetaRewardResultModel FromData(GSData data)
        {
            return new BetaRewardResultModel
            {
                Wallet = WalletModel.FromData(data.GetGSData("wallet")),
                EarnedItems = ParseList<BetaRewardVirtualGoodModel>(data.GetGSDataList("earnedItems"), BetaRewardVirtualGoodModel.FromData)
            };
        }
    }   
}
