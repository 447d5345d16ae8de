/*
 * Shows the coins earned while offline. Accepting asks the server to grant them behind the waiting
 * panel. On success the returned wallet is stored, the pending offline coins are set to zero and
 * the popup closes; otherwise the error is shown.
 */
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using TMPro;

namespace EvneTec.ForgingFighters.UI
{
	public class OfflineCoinsPopup : Popup
	{
		public TextMeshProUGUI AmountLabel;

		protected override void Start()
		{
			base.Start();
			// Format "#,##0" turns 12345 into "12,345" and 0 into "0".
			AmountLabel.text = Game.Instance.Fighter.Info.OfflineCoins.ToString("#,##0");
		}

		public void AcceptAndClose()
		{
			Game.Instance.WaitingForServer(true);
			Spark.AcceptOfflineCoins(OnAcceptOfflineCoins);
		}

		private void OnAcceptOfflineCoins(WalletModel model)
		{
			Game game = Game.Instance;
			game.WaitingForServer(false);

			if (model.Error != null)
			{
				game.ShowError(model.Error);
				return;
			}

			game.Fighter.Wallet = model;
			game.Fighter.Info.OfflineCoins = 0;

			Close();
		}
	}
}
