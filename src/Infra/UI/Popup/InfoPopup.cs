using System;
using TMPro;

namespace EvneTec.Infra.UI.Popup
{
    /// <summary>
    /// A popup with a title, a message and one button; the button raises OptionSelected and closes
    /// the popup.
    /// </summary>
    public class InfoPopup : Popup
    {
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI MessageLabel;
        public TextMeshProUGUI ButtonLabel;

        public Action OptionSelected;

        public string ButtonText
        {
            set { ButtonLabel.text = value; }
        }

        /// <summary>
        /// Sets the message, and the title unless it is null (then the prefab's title stays).
        /// </summary>
        public void SetText(string message, string title)
        {
            MessageLabel.text = message;
            if (title != null)
            {
                TitleLabel.text = title;
            }
        }

        /// <summary>
        /// The button's onClick target.
        /// </summary>
        public void OnButton()
        {
            OptionSelected?.Invoke();
            Close();
        }
    }
}
