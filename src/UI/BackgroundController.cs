/*
 * On Start, loads one background for the configured scope and shows its sprite, then optionally
 * plays its ambiance and music through Flipflop.
 */
using EvneTec.Infra.Core;
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Data;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.UI
{
	public class BackgroundController : MonoBehaviour
	{
		public Image Image;

		public string Scope;

		public int Count = 1;

		public bool PlayAmbiance = true;

		public bool PlayMusic = true;

		public bool RestartMusic = false;

		private void Start()
		{
			// With Count at 1 or less the index is always 0. With Count 4, Random.Range's
			// exclusive upper bound gives an index from 0 to 3.
			var background = AssetLoader.LoadSceneBackground(Scope, Count > 1 ? Random.Range(0, Count) : 0);
			Image.sprite = background.Image;

			if (PlayAmbiance)
			{
				Flipflop.SoundEffects.Play(background.Ambiance, true);
			}

			if (PlayMusic)
			{
				Flipflop.Music.Play(background.Music, RestartMusic);
			}
		}
	}
}
