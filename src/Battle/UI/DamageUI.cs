/*
 * A floating damage number: SetValue writes the value and turns the text to the given rotation,
 * and AnimationFinished destroys the object.
 */
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle.UI {
    public class DamageUI : MonoBehaviour {
        public TextMeshPro Text;

        public void SetValue(int value, Quaternion rotation) {
            Text.text = value.ToString();
            Text.transform.localRotation = rotation;
        }
        
        public void AnimationFinished() {
            Destroy(gameObject);
        }
    }
}
