/*
 * Unity asset bundling a background sprite with the ambient sound and music clips for a scene.
 */
using UnityEngine;

namespace EvneTec.ForgingFighters.Data {
    [CreateAssetMenu(fileName = "Scene Background", menuName = "Forging Fighters/Scene Background")]
    public class SceneBackground : ScriptableObject {
        public Sprite Image;
        public AudioClip Ambiance;
        public AudioClip Music;
    }
}
