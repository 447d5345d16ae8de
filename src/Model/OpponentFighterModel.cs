/*
 * Holds one opponent's profile as read from a GameSparks data object, and renders part of it as
 * text. FromData copies each key into a field and builds the nested attribute group through
 * AttributeGroupModel.FromData. OpponentListItemModel calls it for the "fighter" entry of each
 * list item.
 */
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class OpponentFighterModel : BaseModel
    {
        public string Name;
        public int Level; 
        public Origin Origin;
        public AttributeGroupModel Attributes;
        public int Power;
        public int Reputation;
        public int Rank;

        /// <summary>
        /// The level, origin, power, reputation and rank keys must be present, because casting a
        /// nullable result that has no value throws.
        /// </summary>
        public static OpponentFighterModel FromData(GSData data)
        {
            return new OpponentFighterModel
            {
                Name = data.GetString("name"),
                Level = (int)data.GetInt("level"),
                Origin = (Origin)data.GetInt("origin"),
                Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes")),
                Power = (int)data.GetInt("power"),
                Reputation = (int)data.GetInt("reputation"),
                Rank = (int)data.GetInt("rank"),
            };
        }

        /// <summary>
        /// Power and Rank are left out; only name, reputation, level, origin and attributes appear.
        /// </summary>
        public override string ToString()
        {
            return $"{{ Name: {Name}, Reputation: {Reputation}, Level: {Level}, Origin: {Origin}, Attributes: {Attributes} }}";
        }
    }
}
