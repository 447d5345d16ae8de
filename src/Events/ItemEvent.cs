/*
 * Serializable UnityEvent carrying an ItemModel, so listeners can be set in the inspector.
 */
using EvneTec.ForgingFighters.Model;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Events {    
    [System.Serializable]
    public class ItemEvent : UnityEvent<ItemModel> { }
}
