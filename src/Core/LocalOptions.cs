/*
 * Asset holding the music and sound-effect mute switches, each persisted in PlayerPrefs as 1 for
 * muted and 0 otherwise, with 0 as the default. Each setter drives the MasterVolume exposed
 * parameter of its AudioMixer and saves the choice, so LoadOptions both applies and re-saves the
 * stored values.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace EvneTec.ForgingFighters.Core
{
    [CreateAssetMenu(fileName = "Local Options", menuName = "Forging Fighters/Game/Local Options")]
    public class LocalOptions : ScriptableObject
    {
        public const string MusicOptionKey = "com.evnetec.forgingfighters.options.nomusic";
        public const string SfxOptionKey   = "com.evnetec.forgingfighters.options.nosfx";
        
        public const string MasterVolume = "MasterVolume";
        public float NormalVolume;
        /// <summary>
        /// Unity mixers attenuate down to −80 dB, so this default silences the group.
        /// </summary>
        public float MutedVolume = -80f;

        public AudioMixer Music;
        private bool _musicMuted;
        public AudioMixer SoundEffects;
        private bool _sfxMuted;

        public void LoadOptions()
        {
            MusicMuted = PlayerPrefs.GetInt(MusicOptionKey, 0) == 1;
            SfxMuted = PlayerPrefs.GetInt(SfxOptionKey, 0) == 1;
        }
        
        public bool MusicMuted
        {
            get { return _musicMuted; }
            set
            {
                _musicMuted = value;
                if(value)
                {
                    Music.SetFloat(MasterVolume, MutedVolume);
                    PlayerPrefs.SetInt(MusicOptionKey, 1);
                }
                else
                {
                    Music.SetFloat(MasterVolume, NormalVolume);
                    // ClearFloat returns the exposed parameter to the mixer's own value, so that
                    // value, not NormalVolume, stays in effect.
                    Music.ClearFloat(MasterVolume);
                    PlayerPrefs.SetInt(MusicOptionKey, 0);
                }
                
            }
        }

        public bool SfxMuted
        {
            get { return _sfxMuted; }
            set
            {
                _sfxMuted = value;
                if(value)
                {
                    SoundEffects.SetFloat(MasterVolume, MutedVolume);
                    PlayerPrefs.SetInt(SfxOptionKey, 1);
                }
                else
                {
                    SoundEffects.SetFloat(MasterVolume, NormalVolume);
                    SoundEffects.ClearFloat(MasterVolume);
                    PlayerPrefs.SetInt(SfxOptionKey, 0);
                }
            }
        }
    }
}
