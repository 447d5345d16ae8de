/*
 * Describes one entry of the opponent list: its identifier, the opponent's profile, and the
 * rewards for winning or losing. Each part is parsed from its own sub-object by the matching
 * FromData, and OpponentListModel builds one entry per element of its "opponents" array.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class OpponentListItemModel : BaseModel, IBattleItemModel
    {
        /// <summary>
        /// Only FromData sets this, from the "_id" object through ParseOid; the controllers pass it
        /// to the server when a battle is requested.
        /// </summary>
        public string ID { get; private set; }

        public OpponentFighterModel Fighter;
        public OpponentListResultModel OnVictory;
        public OpponentListResultModel OnDefeat;

        public static OpponentListItemModel FromData(GSData data)
        {
            return new OpponentListItemModel
            {
                ID = ParseOid(data.GetGSData("_id")),
                Fighter = OpponentFighterModel.FromData(data.GetGSData("fighter")),
                OnVictory = OpponentListResultModel.FromData(data.GetGSData("onVictory")),
                OnDefeat = OpponentListResultModel.FromData(data.GetGSData("onDefeat")),
            };
        }

        public override string ToString()
        {
            return $"{{ ID: {ID}, Fighter: {Fighter}, OnVictory: {OnVictory}, OnDefeat: {OnDefeat} }}";
        }
    }
}
