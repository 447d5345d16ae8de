/*
 * Parses the fighter's energy state, returning null for absent data.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Represents the fighter energy state.
    /// </summary>
    public class EnergyModel : BaseModel
    {
        public int RemainingTime;
        public int Count;
        public int Max;

        public static EnergyModel FromData(GSData data)
        {
            if(data == null)
                return null;
            var model = new EnergyModel();
            model.RemainingTime = data.GetInt("remaining") ?? 0;
            model.Count = data.GetInt("count") ?? 0;
            // Unlike the other fields, a missing max defaults to 100, so a reply with only "count"
            // 40 reads as 40 of 100.
            model.Max = data.GetInt("max") ?? 100;
            return model;
        }
    }  
}
