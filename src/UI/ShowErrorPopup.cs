using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.ErrorHandling;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// This class is meant to be added to a Unity button to show errors when clicked
	/// This allows to use the error handling strategy entirely within the Unity editor
	/// </summary>
	public class ShowErrorPopup : MonoBehaviour
	{
		/// <summary>
		/// Forwards to the GameUI singleton, so one must exist in the scene.
		/// </summary>
		public void ShowError(Error error)
		{
			SimpleSingleton<GameUI>.Instance.ShowError(error);
		}
	}
}
