// Stand-in for UnityEngine's AudioSource, Camera, Renderer and MeshRenderer: their settings kept
// as state; nothing is played or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its clip, volume, loop and playing state; one-shot clips are recorded in
    /// <see cref="OneShots"/>.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void PlayOneShot(AudioClip clip) => OneShots.Add(clip);
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        public Rect rect { get; set; }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }
}
