/*
 * Handles pointer presses on this object by spawning a popup with a random phrase at the press
 * position and counting presses. ShowCrowd fires the crowd trigger once enough presses have piled
 * up, then starts the count again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace EvneTec.ForgingFighters.Battle.Tap {
    public class TapManager : MonoBehaviour, IPointerDownHandler {
        static readonly int ShowCrowdHash = Animator.StringToHash("Show");

        public TapController TapPrefab;
        
        public Animator Crowd;
        
        [Space]
        public string[] Phrases;

        int _tapCount;
        
        public int TapsToCrowd = 20;
        
        public void OnPointerDown(PointerEventData eventData) {
            var controller = Instantiate(TapPrefab, transform);
            controller.Text.text = Phrases[Random.Range(0, Phrases.Length)];
            controller.transform.position = eventData.position;
            
            _tapCount++;
        }

        public void ShowCrowd() {
            // Below the threshold the count is kept, so presses add up across calls. For example,
            // 25 presses followed by one call fire the trigger once and reset the count to 0.
            if (_tapCount < TapsToCrowd)
                return;

            _tapCount = 0;
            Crowd.SetTrigger(ShowCrowdHash);
        }
    }
}
