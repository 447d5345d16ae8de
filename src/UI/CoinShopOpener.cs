/*
 * Shows the assigned coin shop popup through Flipflop's popup manager and passes it the Context
 * and Reason set in the inspector.
 */
using EvneTec.Infra.Core;
using EvneTec.ForgingFighters.Analytics;
using EvneTec.ForgingFighters.Store;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Opens the coin shop
	/// </summary>
	public class CoinShopOpener : MonoBehaviour
	{
		[SerializeField]
		protected CoinShopPopup Popup;
		
		public Context Context;

		public Reason Reason;

		public void OpenPopup()
		{
			var popup = Flipflop.Popup.Show(Popup);
			popup.Setup(Context, Reason);
		}
	}
}
