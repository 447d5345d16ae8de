/*
 * Parses the beta test reward, returning null for absent data. "coins" becomes SilverCoins and
 * "xcoins" becomes GoldenCoins, each 0 when missing, plus a list of virtual goods.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Items to be delivered after beta test completition.
    /// </summary>
    public class BetaRewardModel : BaseModel
    {
        public int SilverCoins;
        public int GoldenCoins;
        public BetaRewardVirtualGoodModel[] VirtualGoods;
        
        public static BetaRewardModel FromData(GSData data)
        {
            if(data == null)
                return null;

            var model = new BetaRewardModel();
            model.SilverCoins = data.GetInt("coins") ?? 0;
            model.GoldenCoins = data.GetInt("xcoins") ?? 0;

            // VirtualGoods is null when the list is absent, and an empty list gives an empty
            // array.
            model.VirtualGoods = ParseList<BetaRewardVirtualGoodModel>(data.GetGSDataList("virtualGoods"), BetaRewardVirtualGoodModel.FromData);

            return model;
        }
    }
}
