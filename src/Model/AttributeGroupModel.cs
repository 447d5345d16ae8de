/*
 * Holds the four fighter attributes read from GSData and reduces them to a single power figure.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Specific group of attributes.
    /// </summary>
    public class AttributeGroupModel : BaseModel
    {
        public int Strength;
        public int Resistance;
        public int Dexterity;
        public int Luck;

        public static AttributeGroupModel FromData(GSData data)
        {
            if(data == null)
                return null;

            // All four keys are required; any missing one makes .Value throw
            // InvalidOperationException.
            return new AttributeGroupModel
            {
                Strength = data.GetInt("strength").Value,
                Resistance = data.GetInt("resistance").Value,
                Dexterity = data.GetInt("dexterity").Value,
                Luck = data.GetInt("luck").Value
            };
        }

        /// <summary>
        /// Calculates the power of a group of attributes.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int CalculatePower(AttributeGroupModel model)
        {
            // Unweighted sum, for example 5 + 3 + 2 + 1 = 11; model must not be null.
            return model.Strength + model.Resistance + model.Dexterity + model.Luck;
        }
    }    
}
