/*
 * Pairs a recorded battle with the moment it happened; OfflineBattleListController hands Battle to
 * the battle scene for playback.
 */
using System;
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model {    
    [Serializable]
    public class ReplayModel : BaseModel {
        public DateTime Time;
        public BattleModel Battle;
    
        public static ReplayModel FromData(GSData data) {
            var model = new ReplayModel();
            
            // The stored number is read as DateTime ticks (100-nanosecond units since year 1), so
            // 0 gives DateTime.MinValue; the key must be present.
            model.Time = new DateTime((long)data.GetLong("time"));
            model.Battle = BattleModel.FromData(data.GetGSData("battle"));

            return model;
        }
    }
}
