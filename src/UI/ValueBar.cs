/*
 * A fill bar that also writes the current and target values into a label each time Value is set.
 */
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Represents a fillable bar with a label
	/// </summary>
	public class ValueBar : FillBar
	{
		[SerializeField]
		protected TextMeshProUGUI Label;

		/// <summary>
		/// For Current 1250 and Next 2000, the default gives "1,250/2,000".
		/// </summary>
		public string Format = "{0:##,##0}/{1:##,##0}";

		public override int Value
		{
			set
			{
				base.Value = value;
				Label.text = FormatValue();
			}
		}

		protected virtual string FormatValue()
		{
			return string.Format(Format, Current, Next);
		}
	}
}
