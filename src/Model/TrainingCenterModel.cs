/*
 * Holds the training center's coin cost, energy cost and delay as sent by the server.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    [System.Serializable]
    public class TrainingCenterModel : BaseModel
    {
        public int CoinCost;
        public int EnergyCost;
        public int Delay;

        /// <summary>
        /// All three keys must be present, because a missing one makes the nullable cast throw.
        /// </summary>
        public static TrainingCenterModel FromData(GSData data)
        {
            return new TrainingCenterModel
            {
                CoinCost = (int)data.GetInt("coinCost"),
                EnergyCost = (int)data.GetInt("energyCost"),
                Delay = (int)data.GetInt("delay"),
            };
        }

    }
}
