/*
 * Builds a fighter's appearance from GSData, returning null when the data is absent. The gender
 * integer is cast to Gender, and the other parts stay as strings.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Visual aspects of the fighter.
    /// </summary>
    public class AppearanceModel : BaseModel
    {
        public Gender Gender;
        public string SkinColor;
        public string Hair;
        public string Eyes;
        public string Mouth;
        
        public static AppearanceModel FromData(GSData data)
        {
            if(data == null)
                return null;

            // "gender" is required: if it is missing, .Value on the empty int? throws
            // InvalidOperationException.
            return new AppearanceModel
            {
                Gender = (Gender)data.GetInt("gender").Value,
                SkinColor = data.GetString("skinColor"),
                Hair = data.GetString("hair"),
                Eyes = data.GetString("eyes"),
                Mouth = data.GetString("mouth"),
            };
        }
    }
}
