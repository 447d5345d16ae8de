/*
 * Serializable UnityEvent carrying a bool, so listeners can be set in the inspector.
 */
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Events {    
    [System.Serializable]
    public class BoolEvent : UnityEvent<bool> { }
}
