/*
 * Fills a UI image by HP over Total, so 30 of 120 gives 0.25. The float cast keeps integer
 * division from truncating that to 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.UI {
	public class PlayerHealthBar : MonoBehaviour {
		
		public int Total { get; set; }
		
		public Image Fill;
		
		public void SetValue(int value, bool isCritical) {
			Fill.fillAmount = (float) value / Total;
        }
	}
}
