/*
 * Parses the reply to consuming a virtual good. It reads the amount left, which is 0 when absent,
 * and the fighter's energy afterwards, which is null when "energy" is missing.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Response of the virtual good consuming.
    /// </summary>
    public class ConsumeVirtualGoodModel : BaseModel
    {
        public int AmountLeft;
        public EnergyModel Energy;

        public static ConsumeVirtualGoodModel FromData(GSData data)
        {
            return new ConsumeVirtualGoodModel()
            {
                AmountLeft = data.GetInt("amountLeft") ?? 0,
                Energy = EnergyModel.FromData(data.GetGSData("energy"))
            };
        }
    }
}
