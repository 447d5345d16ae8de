/*
 * Popup that offers a rewarded ad. Callers set the title, the message, an optional amount and the
 * ad placement. When the ad completes, the popup invokes AdFinished and then closes. On failure it
 * shows an ad-unavailable error and stays open.
 */
using System;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using EvneTec.ForgingFighters.Ads;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.ErrorHandling;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	public class ShowAdPopup : Popup
	{
		public Action AdFinished;
		
		public TextMeshProUGUI TitleLabel;
		
		public TextMeshProUGUI MessageLabel;

		public ValueLabel AmountLabel;

		public StringListData AdAdjectives;

		public string PlacementId
		{
			set
			{
				// Needs an AdComponent on the same GameObject.
				GetComponent<AdComponent>().PlacementId = value;
			}
		}

		public void SetMessage(string title, string message, bool useAdjectives)
		{
			TitleLabel.text = title;
			// With adjectives on, message is a format string whose {0} gets a random entry. With 3
			// entries, Range(0, 3) picks index 0, 1 or 2.
			MessageLabel.text = useAdjectives ? string.Format(message, AdAdjectives[UnityEngine.Random.Range(0, AdAdjectives.Length)]) : message;
		}

		public void SetAmount(int amount)
		{
			if (AmountLabel != null)
			{
				AmountLabel.Value = amount;
			}
		}

		public void OnAdFinished()
		{
			AdFinished?.Invoke();
			Close();
		}

		public void OnAdFailed()
		{
			SimpleSingleton<GameUI>.Instance.ShowError(Error.GetError(ErrorCode.AD_NOT_AVAILABLE));
		}
	}
}
