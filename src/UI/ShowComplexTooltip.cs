using EvneTec.Infra.Core;
using EvneTec.Infra.UI.Tooltip;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// A simple component to display a Tooltip from a Unity sprite button component
	/// Uses a window prefab instead of regular text
	/// </summary>
	public class ShowComplexTooltip : MonoBehaviour
	{
		public Tooltip Tooltip;

		public TooltipDetailSide Side;

		public AudioClip Sound;

		public void Show()
		{
			// Shows the prefab at this object's position and plays the sound only when one is
			// assigned.
			var tooltip = Flipflop.Popup.Show(Tooltip);
			tooltip.WorldPosition = transform.position;
			tooltip.Side = Side;

			if (Sound != null)
			{
				Flipflop.SoundEffects.Play(Sound);
			}
		}
	}
}
