/*
 * Parses the reply to toggling headgear visibility, treating a missing "hideHeadgear" as false.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    public class HideHeadgearModel : BaseModel
    {
        public bool Hide;

        public static HideHeadgearModel FromData(GSData data)
        {
            var model = new HideHeadgearModel();
            model.Hide = data.GetBoolean("hideHeadgear") ?? false;
            return model;
        }
    }
}
