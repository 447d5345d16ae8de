using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Represents a label that displays a formatted integer number
	/// </summary>
	public class ValueLabel : MonoBehaviour
	{
		[SerializeField]
		protected TextMeshProUGUI Label;
		
		/// <summary>
		/// Standard numeric format; 1234567 shows as 1,234,567.
		/// </summary>
		public string Format = "##,##0";

		public virtual int Value
		{
			set
			{
				Label.text = value.ToString(Format);
			}
		}
	}
}
