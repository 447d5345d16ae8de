/*
 * Parses the choices offered when creating a fighter: a list of origins, each with a name, a
 * description and starting attributes.
 */
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// List of childs origins.
    /// </summary>
    public class FighterCreationModel : BaseModel
    {
        public OriginModel[] Origins;

        public static FighterCreationModel FromData(GSData data)
        {
            // Origins is null when the "origins" list is absent.
            return new FighterCreationModel()
            {
                Origins = ParseList<OriginModel>(data.GetGSDataList("origins"), OriginModel.FromData)
            };
        }
    }

    public class OriginModel
    {
        public string Name;
        public string Description;
        public AttributeGroupModel Attributes;

        /// <summary>
        /// Has no null check, so it depends on ParseList handing it only real list elements;
        /// Attributes is null when absent.
        /// </summary>
        public static OriginModel FromData(GSData data)
        {
            return new OriginModel()
            {
                Name = data.GetString("name"),
                Description = data.GetString("description"),
                Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes"))
            };
        }
    }
}
