/*
 * Serializable UnityEvent carrying a string, so listeners can be set in the inspector.
 */
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Events {    
    [System.Serializable]
    public class StringEvent : UnityEvent<string> { }
}
