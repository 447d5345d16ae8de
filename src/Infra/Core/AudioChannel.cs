using System;
using UnityEngine;

namespace EvneTec.Infra.Core
{
    /// <summary>
    /// One audio source with a volume that can fade. A channel plays one looping track (always
    /// so for music) and, for sound effects, one-shot clips over it.
    /// </summary>
    public class AudioChannel
    {
        private readonly AudioSource _source;
        private readonly bool _isMusic;
        private float _targetVolume;
        private float _fadeSpeed;

        public AudioChannel(AudioSource source, bool isMusic)
        {
            _source = source;
            _isMusic = isMusic;
            _targetVolume = source.volume;
        }

        /// <summary>
        /// On the music channel the clip loops and restartOrLoop restarts it when it is already
        /// playing. On the sound effects channel restartOrLoop makes the clip the looping track
        /// (ambiance); else it plays once.
        /// </summary>
        public void Play(AudioClip clip, bool restartOrLoop = false)
        {
            if (clip == null)
            {
                return;
            }

            if (!_isMusic && !restartOrLoop)
            {
                _source.PlayOneShot(clip);
                return;
            }

            if (_isMusic && !restartOrLoop && _source.clip == clip && _source.isPlaying)
            {
                return;
            }

            _source.clip = clip;
            _source.loop = true;
            _source.Play();
        }

        /// <summary>
        /// Moves the volume to the given one over the given seconds (unscaled time); 0 sets it at once.
        /// </summary>
        public void FadeTo(float volume, float seconds)
        {
            _targetVolume = volume;
            _fadeSpeed = seconds > 0 ? Math.Abs(volume - _source.volume) / seconds : float.MaxValue;
            Update(0);
        }

        internal void Update(float deltaTime)
        {
            float step = _fadeSpeed == float.MaxValue ? float.MaxValue : _fadeSpeed * deltaTime;
            float difference = _targetVolume - _source.volume;
            _source.volume = Math.Abs(difference) <= step ? _targetVolume : _source.volume + Math.Sign(difference) * step;
        }
    }
}
