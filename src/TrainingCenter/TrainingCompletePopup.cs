/*
 * Popup announcing finished training; SetIcon shows the trained attribute's sprite at its native
 * pixel size.
 */
using EvneTec.Infra.Core;
using EvneTec.Infra.UI.Popup;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.TrainingCenter
{
    public class TrainingCompletePopup : Popup
    {
        public Image Icon;

        public void SetIcon(Sprite sprite)
        {
            Icon.sprite = sprite;
            Icon.SetNativeSize();
        }
    }
}
