/*
 * Keeps a label showing one currency from the fighter's wallet. Start subscribes to wallet changes
 * and, if the fighter model is loaded, shows the current wallet at once. OnDestroy removes the
 * subscription.
 */
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	public class CoinsButton : MonoBehaviour
	{
		public ValueLabel Label;

		public CurrencyType Currency;
		
		private void Start()
		{
			Game game = Game.Instance;
			game.Fighter.WalletChanged += UpdateValues;

			if (game.Fighter.Model != null)
			{
				this.UpdateValues(game.Fighter.Model.Wallet);
			}
		}

		private void OnDestroy()
		{
			Game.Instance.Fighter.WalletChanged -= this.UpdateValues;
		}

		protected void UpdateValues(WalletModel wallet)
		{
			// Any currency other than COINS shows XCoins.
			Label.Value = Currency == CurrencyType.COINS ? wallet.Coins : wallet.XCoins;
		}
	}
}
