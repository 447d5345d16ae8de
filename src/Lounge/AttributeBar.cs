/*
 * A value bar whose displayed range is the Step-sized band that contains the value, with a plus
 * button for raising the attribute.
 */
using EvneTec.ForgingFighters.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.Lounge
{
    public class AttributeBar : ValueBar
    {
        public Button PlusButton;

        public int Step = 100;
        
        public override int Value
        {
            set
            {
                // Example: a value of 250 with a Step of 100 gives Previous 200 and Next 300; a
                // value of 300 gives 300 and 400.
                Previous = Mathf.FloorToInt((float)value / Step) * Step;
                Next = Previous + Step;
                
                base.Value = value;
            }
        }

        protected override string FormatValue()
        {
            return string.Format(Format, Current);
        }
    }
}
