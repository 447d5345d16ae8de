/*
 * Spawns a floating damage number at this object's position and rotation on each ShowDamage call,
 * passing the value and that rotation to the new DamageUI.
 */
using EvneTec.ForgingFighters.Battle.UI;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle {
    public class DamageController : MonoBehaviour {
        public DamageUI DamagePrefab;
        
        public void ShowDamage(int value) {
            var rotation = transform.rotation;
            
            var damageUI = Instantiate(DamagePrefab, transform.position, rotation);
            
            damageUI.SetValue(value, rotation);
        }
    }
}
