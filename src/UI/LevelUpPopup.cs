/*
 * Fills the level-up popup from a battle result: the new level, the attribute points gained and
 * any golden coins earned.
 */
using TMPro;
using UnityEngine;
using EvneTec.Infra.UI.Popup;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.UI
{
	public class LevelUpPopup : Popup
	{
		public TextMeshProUGUI LevelLabel;
		
		public TextMeshProUGUI PrizeLabel;
		
		public ValueLabel GoldenCoinsLabel;

		public BattleResultModel Model
		{
			set
			{
				LevelLabel.text = value.Level.ToString();
				PrizeLabel.text = $"+{value.AttributePoints} attribute points";

				// When no golden coins were earned the label is hidden, so a zero is never shown.
				bool hasGoldenCoins = value.EarnedGoldenCoins > 0;
				GoldenCoinsLabel.gameObject.SetActive(hasGoldenCoins);

				if (hasGoldenCoins)
				{
					GoldenCoinsLabel.Value = value.EarnedGoldenCoins;
				}
			}
		}
	}
}
