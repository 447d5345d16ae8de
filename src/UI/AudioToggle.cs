/*
 * Binds a UI Toggle to one of two mute flags in the game's local options. Awake copies the stored
 * flag onto the toggle, then subscribes so later user changes are written back.
 */
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Core;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.UI
{
	public class AudioToggle : MonoBehaviour
	{
		public Toggle Toggle;

		public AudioType Type;

		private void Awake()
		{
			// Any Type other than Music reads SfxMuted. isOn is set before the listener is added,
			// so this first sync does not call OnToggle.
			Toggle.isOn = Type == AudioType.Music ? Game.Instance.LocalOptions.MusicMuted : Game.Instance.LocalOptions.SfxMuted;
			Toggle.onValueChanged.AddListener(OnToggle);
		}

		private void OnToggle(bool selected)
		{
			if (Type == AudioType.Music)
			{
				Game.Instance.LocalOptions.MusicMuted = selected;
			}
			else
			{
				Game.Instance.LocalOptions.SfxMuted = selected;
			}
		}

		public enum AudioType
		{
			Music,
			SoundEffects
		}
	}
}
