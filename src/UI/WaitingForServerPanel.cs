using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Don't let the user wait too long without any information when applying a server side operation
	/// This panel blocks any further clicks while showing a "busy" icon after certain time.
	/// </summary>
	public class WaitingForServerPanel : MonoBehaviour
	{
		public float BusyIconDelay;

		public GameObject BusyIcon;

		private float _elapsed;

		private bool _paused;

		private void OnEnable()
		{
			// Each activation restarts the delay and hides the icon, so a reused panel starts
			// fresh.
			_elapsed = 0f;
			_paused = false;
			BusyIcon.SetActive(false);
		}

		private void OnDisable()
		{
			_paused = true;
		}

		private void Update()
		{
			if (_paused)
			{
				return;
			}

			// Unscaled time keeps the delay running even when the game time scale is paused.
			_elapsed += Time.unscaledDeltaTime;

			if (_elapsed < BusyIconDelay)
			{
				return;
			}

			// Stops counting once the icon is shown; it stays visible until the panel is disabled.
			_paused = true;
			BusyIcon.SetActive(true);
		}
	}
}
