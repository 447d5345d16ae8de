/*
 * Parses a battle's outcome: whether it was won, plus the XP, levels, coins, attribute points and
 * reputation gained, and the resulting totals.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    public class BattleResultModel : BaseModel
    {
        public bool Win;
        public int EarnedXP;
        public int TotalXP;
        public int EarnedLevels;
        public int EarnedCoins;
        public int EarnedGoldenCoins;
        public int Level;
        public int AttributePoints;
        public int EarnedReputation;
        public int TotalReputation;
        
        public static BattleResultModel FromData(GSData data)
        {
            // "win", "earnedReputation" and "totalReputation" are required, and .Value throws if
            // any is missing; every other number defaults to 0.
            return new BattleResultModel
            {
                Win = data.GetBoolean("win").Value,
                EarnedXP = data.GetInt("earnedXP") ?? 0,
                TotalXP = data.GetInt("totalXP") ?? 0,
                EarnedLevels = data.GetInt("earnedLevels") ?? 0,
                EarnedCoins = data.GetInt("earnedCoins") ?? 0,
                EarnedGoldenCoins = data.GetInt("earnedGoldenCoins") ?? 0,
                Level = data.GetInt("level") ?? 0,
                AttributePoints = data.GetInt("attributePoints") ?? 0,
                EarnedReputation = data.GetInt("earnedReputation").Value,
                TotalReputation = data.GetInt("totalReputation").Value,
            };
        }
    }
}
