using TMPro;
using UnityEngine;

namespace EvneTec.Infra.UI.Tooltip
{
    /// <summary>
    /// A popup with a text, placed at a point of the world.
    /// </summary>
    public class Tooltip : Popup.Popup
    {
        [SerializeField]
        protected TextMeshProUGUI Content;

        public string Text
        {
            set { Content.text = value; }
        }

        public Vector2 WorldPosition
        {
            set { transform.position = value; }
        }

        public TooltipDetailSide Side { get; set; }
    }
}
