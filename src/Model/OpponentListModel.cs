/*
 * Parses the opponent list reply: the entries under "opponents", the energy a battle costs, and
 * whether the next refresh is free. OpponentListController caches the result and reads EnergyCost
 * and NextIsFree from it.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class OpponentListModel : BaseModel, IBattleListModel
    {
        public IBattleItemModel[] Items { get; private set; }

        public int EnergyCost;
        public bool NextIsFree;

        public static OpponentListModel FromData(GSData data)
        {
            var model = new OpponentListModel();

            var items = data.GetGSDataList("opponents");

            // Missing keys fall back to 0 and false instead of throwing.
            model.EnergyCost = data.GetInt("energyCost") ?? 0;
            model.NextIsFree = data.GetBoolean("nextIsFree") ?? false;
            // Each element is converted through OpponentListItemModel.FromData.
            model.Items = ParseList(items, OpponentListItemModel.FromData);
            
            return model;
        }

        /// <summary>
        /// Puts one entry on each line, each followed by a newline, so an empty list gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;
            foreach (var it in Items)
            {
                str += it + "\n";
            }
            return str;
        }
    }
}
