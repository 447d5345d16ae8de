using UnityEngine.UI;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Represents a button with a label and a price
	/// </summary>
	public class PriceButton : Button
	{
		public PriceLabel Label;

		public PriceModel Price
		{
			set
			{
				Label.Price = value;
			}
		}
	}
}
