/*
 * A tap popup whose text TapManager sets; it destroys its own object when OnAnimationFinished is
 * called.
 */
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle.Tap {
    public class TapController : MonoBehaviour {
        public TextMeshProUGUI Text;

        public void OnAnimationFinished() {
            Destroy(gameObject);
        }
    }
}
