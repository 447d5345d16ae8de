using EvneTec.Infra.UI.Tooltip;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// A simple component to display a Tooltip from a Unity sprite button component 
	/// </summary>
	public class ShowTooltip : MonoBehaviour
	{
		public string Text;

		public TooltipDetailSide Side;

		public void Show()
		{
			// Text tooltip positioned at this object.
			GameUI.ShowTooltip(Text, transform.position, Side);
		}
	}
}
