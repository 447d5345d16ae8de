/*
 * A popup that fetches the beta tester agreement text from the server each time it opens. Agreeing
 * reports back to the server and closes only when no error comes back; otherwise it shows the
 * error and stays open. Disagreeing exits through Flipflop.
 */
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	[RequireComponent(typeof(CanvasGroup))]
	public class BetaAgreementPopup : Popup
	{
		public TextMeshProUGUI Label;

		public string Text
		{
			set
			{
				Label.text = value;
			}
		}

		protected override void DoOpen()
		{
			// Buttons stay unclickable until OnAgreementReady has filled in the text.
			CanvasGroup.interactable = false;
			Spark.GetBetaTesterAgreement(this.OnAgreementReady);
		}

		private void OnAgreementReady(ServerTextModel model)
		{
			Text = model.Text;
			CanvasGroup.interactable = true;
		}

		public void Agree()
		{
			Spark.BetaTesterAgreed(this.OnAgreed);
		}

		private void OnAgreed(BaseModel model)
		{
			if (model.Error == null)
			{
				Close();
			}
			else
			{
				SimpleSingleton<GameUI>.Instance.ShowError(model.Error);
			}
		}

		public void Disagree()
		{
			Flipflop.Exit();
		}
	}
}
