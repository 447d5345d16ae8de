/*
 * Shows the winner's name, plays the win or lose sound, calls the music fade, and destroys itself
 * on Close.
 */
using EvneTec.Infra.Core;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle.UI {
    public class WinnerLabel : MonoBehaviour {
        [SerializeField] 
        protected TextMeshProUGUI Label;
        
        [SerializeField]
        protected AudioClip WinSound;
        
        [SerializeField]
        protected AudioClip LoseSound;
    
        public void Setup(string fighterName, bool isVictory) {
            // The label's own text is the format pattern, so "{0} wins!" with "Bolt" becomes "Bolt
            // wins!". The result overwrites the pattern.
            Label.text = string.Format(Label.text, fighterName);
            Flipflop.SoundEffects.Play(isVictory ? WinSound : LoseSound);

            Flipflop.Music.FadeTo(1f, 0.5f);
        }

        public void Close() {
            Destroy(gameObject);
        }
    }
}
