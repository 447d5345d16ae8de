/*
 * Shows the silver and golden coin amounts of a beta reward. Confirm asks the server to grant it
 * while the waiting panel is up. On success the returned wallet replaces the fighter's wallet,
 * each earned virtual good is added by short code, and the popup closes. On error it shows the
 * message and stays open.
 */
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.UI
{
	public class BetaRewardPopup : Popup
	{
		public ValueLabel SilverCoinsLabel;

		public ValueLabel GoldenCoinsLabel;

		public ValueLabel EnergyDrinkLabel;
			
		public BetaRewardModel Model
		{
			set
			{
				SilverCoinsLabel.Value = value.SilverCoins;
				GoldenCoinsLabel.Value = value.GoldenCoins;
			}
		}

		public void Confirm()
		{
			Game.Instance.WaitingForServer(true);
			Spark.BetaRewardConfirmation(OnRewardConfirmation);
		}

		private void OnRewardConfirmation(BetaRewardResultModel model)
		{
			Game game = Game.Instance;
			// The panel is hidden before the error check, so it clears on both outcomes.
			game.WaitingForServer(false);

			if (model.Error != null)
			{
				SimpleSingleton<GameUI>.Instance.ShowError(model.Error);
				return;
			}

			game.Fighter.Wallet = model.Wallet;

			foreach (BetaRewardVirtualGoodModel virtualGood in model.EarnedItems)
			{
				game.Fighter.AddVirtualGoodAmount(virtualGood.ShortCode, virtualGood.Amount);
			}

			Close();
		}
	}
}
