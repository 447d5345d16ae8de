/*
 * A value label that shows a price amount, with the silver coin icon for COINS and the golden coin
 * icon for any other currency.
 */
using UnityEngine;
using UnityEngine.UI;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.UI
{
	public class PriceLabel : ValueLabel
	{
		public Sprite SilverCoinSprite;
		
		public Sprite GoldenCoinSprite;
		
		public Image Icon;

		public PriceModel Price
		{
			set
			{
				Value = value.Value;
				Icon.sprite = value.Currency == CurrencyType.COINS ? SilverCoinSprite : GoldenCoinSprite;
			}
		}
	}
}
