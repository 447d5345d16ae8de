/*
 * An asset mapping each battle action to the voice clips that may play for it. Odin serialization
 * stores the dictionary, and VoiceController picks clips from it.
 */
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Character.Equipment;
using EvneTec.ForgingFighters.Model;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

namespace EvneTec.ForgingFighters.Audio
{
    [CreateAssetMenu(fileName = "CharacterVoiceGroup", menuName = "Forging Fighters/Battle/Character Voice Group", order = 0)]
    public class CharacterVoiceGroup : SerializedScriptableObject
    {
        public Dictionary<ActionID, AudioClip[]> Clips;
    }
}
