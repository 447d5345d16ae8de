/*
 * Splits the GameSparks virtual goods catalogue into in-app purchases and in-game items. Each
 * entry is parsed by VirtualGoodModel.FromData and placed in one array or the other according to
 * its "tags" string. Input order is kept within each array.
 */
using GameSparks.Core;
using System;
using System.Collections.Generic;

namespace EvneTec.ForgingFighters.Model
{
    [Serializable]
    public class VirtualGoodsListModel : BaseModel
    {
        public VirtualGoodModel[] IAPs;
        public VirtualGoodModel[] Items;

        public static VirtualGoodsListModel FromData(List<GSData> data)
        {
            var iaps = new List<VirtualGoodModel>();
            var items = new List<VirtualGoodModel>();
            // The tag is matched as a substring, so "iap,bundle" counts as in-app, and so does any
            // tags string with "iap" inside a longer word.
            var tag = "iap";

            foreach (var item in data)
            {
                var vg = VirtualGoodModel.FromData(item);
                var tags = item.GetString("tags");
                // Goods with no tags go into Items.
                if (tags != null && tags.Contains(tag))
                {
                    iaps.Add(vg);
                } 
                else
                {
                    items.Add(vg);
                }
            }

            return new VirtualGoodsListModel {
                IAPs = iaps.ToArray(),
                Items = items.ToArray(),
            };
        }
    }

    /// <summary>
    /// One catalogue entry. The two prices come from the GameSparks currency slots: currency1 maps
    /// to silver and currency2 to gold.
    /// </summary>
    [Serializable]
    public class VirtualGoodModel
    {
        public string Shortcode;
        public string GooglePlayId;
        public string Name;
        public int SilverPrice;
        public int GoldPrice;
        public string Description;

        public static VirtualGoodModel FromData(GSData data)
        {
            var res = new VirtualGoodModel();

            res.Shortcode = data.GetString("shortCode");
            res.GooglePlayId = data.GetString("googlePlayProductId");
            res.Name = data.GetString("name");
            // An unset price becomes 0; for example, a good priced only in currency1 has a
            // GoldPrice of 0.
            res.SilverPrice = data.GetInt("currency1Cost") ?? 0;
            res.GoldPrice = data.GetInt("currency2Cost") ?? 0;
            res.Description = data.GetString("description");

            return res;

        }
    }
}
