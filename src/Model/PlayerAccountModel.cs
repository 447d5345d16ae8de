/*
 * Builds the player's account snapshot from a GameSparks account details response. Virtual good
 * counts come from the response's VirtualGoods, and fighter info and versions come from its script
 * data.
 */
using GameSparks.Api.Responses;
using GameSparks.Core;
using System.Collections.Generic;

namespace EvneTec.ForgingFighters.Model
{
    public class PlayerAccountModel : BaseModel
    {
        public Dictionary<string, int> VirtualGoods;
        public FighterInfoModel FighterInfo;
        public BaseGamePropertiesModel Versions;

        public static PlayerAccountModel FromData(AccountDetailsResponse data)
        {
            var sd = data.ScriptData;
            var vg = new Dictionary<string, int>();

            // Each value is unboxed as a double and then truncated to int, so 3.0 becomes 3 and
            // 2.9 becomes 2; a value boxed as any other type makes the unboxing throw.
            foreach (var item in data.VirtualGoods.BaseData)
            {
                vg.Add(item.Key, (int)(double)item.Value);
            }
            return new PlayerAccountModel
            {
                VirtualGoods = vg,
                FighterInfo = FighterInfoModel.FromData(sd.GetGSData("fighterInfo")),
                Versions = BaseGamePropertiesModel.FromData<BaseGamePropertiesModel>(sd.GetGSData("versions")),
            };
        }
    }
}
