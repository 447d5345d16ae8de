using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// A simple virtual good, to be delivered as part of the 
    /// Beta test reward.
    /// </summary>
    public class BetaRewardVirtualGoodModel
    {
        public string ShortCode;
        public int Amount;
        
        public static BetaRewardVirtualGoodModel FromData(GSData data)
        {
            // Null elements stay null in lists parsed with ParseList.
            if(data == null)
                return null;

            var model = new BetaRewardVirtualGoodModel();
            model.ShortCode = data.GetString("shortcode");
            // Amount defaults to 0 when missing.
            model.Amount = data.GetInt("amount") ?? 0;
            return model;
        }
    }
}
