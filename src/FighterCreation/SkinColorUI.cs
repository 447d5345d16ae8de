/*
 * Shows a skin color as an image tint; the Color32 converts implicitly to the image's Color.
 */
using EvneTec.ForgingFighters.Data;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class SkinColorUI : MonoBehaviour {
        public Image Image;        

        public SkinColorData Color {
            set {
                Image.color = value.Color;
            }
        }
    }
}
