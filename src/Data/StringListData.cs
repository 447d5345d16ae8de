/*
 * Unity asset wrapping a string array, exposing indexed read access and its length straight from
 * that array.
 */
using UnityEngine;

namespace EvneTec.ForgingFighters.Data {
    [CreateAssetMenu(fileName = "StringListData", menuName = "Basic Data/String List")]
    public class StringListData : ScriptableObject {
        public string[] Items;

        public string this[int index] => Items[index];
        public int Length => Items.Length;
    }
}
