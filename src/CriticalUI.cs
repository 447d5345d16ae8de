/*
 * Fires the Show trigger only for critical changes; OnDamage matches HpChangeEvent's arguments and
 * ignores the value.
 */
using UnityEngine;

public class CriticalUI : MonoBehaviour {
    static readonly int ShowHash = Animator.StringToHash("Show");
    
    public Animator Animator;

    public void OnDamage(int value, bool isCritical) {
        if (isCritical) {
            Animator.SetTrigger(ShowHash);
        }
    }
}
