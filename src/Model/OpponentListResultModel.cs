/*
 * Holds the reputation, experience and coin change attached to one battle outcome.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class OpponentListResultModel
    {
        public int Reputation;
        public int XP;
        public int Coins;

        /// <summary>
        /// All three keys must be present, because a missing one makes the nullable cast throw.
        /// </summary>
        public static OpponentListResultModel FromData(GSData data)
        {
            return new OpponentListResultModel
            {
                Reputation = (int)data.GetInt("reputation"),
                XP = (int)data.GetInt("xp"),
                Coins = (int)data.GetInt("coins"),
            };
        }

        /// <summary>
        /// Gives three lines with one value each; OpponentDetailsUI puts this text straight into
        /// its victory and defeat labels.
        /// </summary>
        public override string ToString()
        {
            return $"Reputation: {Reputation}\nXP: {XP}\nCoins: {Coins}";
        }
    }
}
