/*
 * Holds a set of clips as an asset and plays one, chosen uniformly at random, through
 * Flipflop.SoundEffects.
 */
using EvneTec.Infra.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Audio
{
    [CreateAssetMenu(fileName = "Battle Sounds", menuName = "Forging Fighters/Battle/Sounds")]
    public class BattleSounds : ScriptableObject
    {
        public AudioClip[] Sounds;

        public void PlayRandom()
        {
            Flipflop.SoundEffects.Play(Sounds[Random.Range(0, Sounds.Length)]);
        }
    }
}
