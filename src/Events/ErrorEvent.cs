/*
 * Serializable UnityEvent carrying an Error, so listeners can be set in the inspector.
 */
using EvneTec.ForgingFighters.ErrorHandling;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Events {    
    [System.Serializable]
    public class ErrorEvent : UnityEvent<Error> { }
}
