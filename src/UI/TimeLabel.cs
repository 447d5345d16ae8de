using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Controls a TextMeshPro text to display a duration timeout in minutes or minutes and seconds
	/// </summary>
	public class TimeLabel : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI _label;

		public bool ShowHours;

		/// <summary>
		/// Time in seconds. This triggers the label text update when set
		/// </summary>
		public int Seconds
		{
			set
			{
				// Minutes and hours are not wrapped; for example 3725 seconds gives 01:02:05 with
				// hours, or 62:05 without.
				_label.text = ShowHours ? $"{value / 3600:00}:{(value % 3600) / 60:00}:{value % 60:00}" : $"{value / 60:00}:{value % 60:00}";
			}
		}
	}
}
