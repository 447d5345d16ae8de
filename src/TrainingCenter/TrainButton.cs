/*
 * Holds the attribute a training button stands for, plus its icon and Button. TrainPanel and
 * TrainingCenterUI read these to wire clicks and to find icons.
 */
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace EvneTec.ForgingFighters.TrainingCenter
{
    public class TrainButton : MonoBehaviour
    {
        public FighterAttribute Attribute;
        public Image Icon;
        public Button Button;
    }
}
