/*
 * Plays one random voice clip for a battle action through AudioSource, drawing from the
 * CharacterVoiceGroup assigned at runtime. Voices must be set before the first call, and an action
 * with no entry plays nothing.
 */
using EvneTec.ForgingFighters.Character;
using System;
using UnityEngine;

namespace EvneTec.ForgingFighters.Audio
{
    public class VoiceController : MonoBehaviour
    {
        [NonSerialized] public CharacterVoiceGroup Voices;
        public AudioSource AudioSource;

        public void PlayRandomClip(ActionID action)
        {
            AudioClip[] clips;
            if (!Voices.Clips.TryGetValue(action, out clips)) return;

            AudioClip clip = clips[UnityEngine.Random.Range(0, clips.Length)];
            AudioSource.PlayOneShot(clip);
        }
    }
}
