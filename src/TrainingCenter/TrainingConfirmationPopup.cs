/*
 * Confirmation popup for starting training. Start fills in the energy cost, coin cost and duration
 * from the game's training-center settings, and maps Yes and No to OptionSelected(true) and
 * OptionSelected(false). SetAttribute fills in the message and icon for the chosen attribute.
 */
using System;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.TrainingCenter
{
    public class TrainingConfirmationPopup : Popup
    {
        public Image Icon;
        public TextMeshProUGUI MessageLabel;
        public ValueLabel CoinsCost;
        public ValueLabel EnergyCost;
        public TimeLabel DelayLabel;

        [Space]
        public Action<bool> OptionSelected;
        public Button YesButton;
        public Button NoButton;

        protected override void Start()
        {
            base.Start();

            var model = SimpleSingleton<Game>.Instance.Properties.Model.TrainingCenter;
            EnergyCost.Value = model.EnergyCost;
            CoinsCost.Value = model.CoinCost;
            DelayLabel.Seconds = model.Delay;
            
            YesButton.onClick.AddListener(delegate
            {
                OptionSelected?.Invoke(true);
            });
            
            NoButton.onClick.AddListener(delegate
            {
                OptionSelected?.Invoke(false);
            });
        }

        public void SetAttribute(FighterAttribute attribute, Sprite sprite)
        {
            // The label's current text is the format pattern, with {0} replaced by the attribute's
            // enum name. Once replaced, a second call on the same popup has no placeholder left to
            // fill.
            MessageLabel.text = string.Format(MessageLabel.text, attribute.ToString());
            Icon.sprite = sprite;
            Icon.SetNativeSize();
        }
    }
}
