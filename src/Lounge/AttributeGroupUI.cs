using EvneTec.ForgingFighters.Model;
using UnityEngine;

namespace EvneTec.ForgingFighters.Lounge
{
    /// <summary>
    /// Shows the four attributes of a group on their bars.
    /// </summary>
    public class AttributeGroupUI : MonoBehaviour
    {
        public AttributeBar Strength;
        public AttributeBar Resistance;
        public AttributeBar Dexterity;
        public AttributeBar Luck;

        public AttributeGroupModel Model
        {
            set
            {
                Strength.Value = value.Strength;
                Resistance.Value = value.Resistance;
                Dexterity.Value = value.Dexterity;
                Luck.Value = value.Luck;
            }
        }
    }
}
