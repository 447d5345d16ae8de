/*
 * Concrete male hair, eyes and mouth assets, each tagged with IMalePart and listed in that order
 * under the Customization/Male create menu.
 */
using UnityEngine;

namespace EvneTec.ForgingFighters.Character.Appearance {
    [CreateAssetMenu(fileName = "Hair", menuName = "Forging Fighters/Customization/Male/Hair", order = 0)]
    public class MaleHair : Hair, IMalePart { }
    
    [CreateAssetMenu(fileName = "Eyes", menuName = "Forging Fighters/Customization/Male/Eyes", order = 1)]
    public class MaleEyes : Eyes, IMalePart { }
    
    [CreateAssetMenu(fileName = "Mouth", menuName = "Forging Fighters/Customization/Male/Mouth", order = 2)]
    public class MaleMouth : Mouth, IMalePart { }
}
