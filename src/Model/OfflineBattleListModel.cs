/*
 * Parses the offline battles available to the user, each with an id, a time, a challenger and a
 * win flag. The list is exposed through IBattleListModel as IBattleItemModel entries. A missing or
 * empty list yields null rather than an empty model.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Has all offline battles available for the user.
    /// </summary>
    public class OfflineBattleListModel : BaseModel, IBattleListModel
    {
        /// <summary>
        /// Holds OfflineBattleItemModel instances typed through the interface; only FromData sets
        /// it.
        /// </summary>
        public IBattleItemModel[] Items {get; private set;}

        public static OfflineBattleListModel FromData(GSData data)
        {
            var list = ParseList<OfflineBattleItemModel>(data.GetGSDataList("battles"), OfflineBattleItemModel.FromData);
            
            // Callers must treat null as having no battles.
            if(list == null || list.Length == 0)
                return null;

            return new OfflineBattleListModel()
            {
                Items = list
            };
        }
    }

    public class OfflineBattleItemModel : BaseModel, IBattleItemModel
    {
        public string ID {get; private set;}
        public System.DateTime Time;
        public ChallengerModel Challenger;
        public bool Win;
        
        public static OfflineBattleItemModel FromData(GSData data)
        {
            // ID comes from "listId". The "time" long is passed to the DateTime constructor, which
            // reads it as ticks. "time" and "win" are required.
            return new OfflineBattleItemModel
            {
                ID = data.GetString("listId"),
                Time = new System.DateTime(data.GetLong("time").Value),
                Challenger = ChallengerModel.FromData(data.GetGSData("challenger")),
                Win = data.GetBoolean("win").Value
            };
        }
    }

    /// <summary>
    /// Challenger data.
    /// </summary>
    public class ChallengerModel
    {
        public string Id;
        public string Name;
        public int Reputation;

        /// <summary>
        /// "reputation" is required and throws when missing; a missing id or name does not.
        /// </summary>
        public static ChallengerModel FromData(GSData data)
        {
            return new ChallengerModel()
            {
                Id = data.GetString("id"),
                Name = data.GetString("name"),
                Reputation = data.GetInt("reputation").Value
            };
        }
    }
}
