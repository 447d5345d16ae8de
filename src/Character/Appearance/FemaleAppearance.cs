/*
 * Concrete female hair, eyes and mouth assets, each tagged with IFemalePart and listed in that
 * order under the Customization/Female create menu.
 */
using UnityEngine;

namespace EvneTec.ForgingFighters.Character.Appearance {
    [CreateAssetMenu(fileName = "Hair", menuName = "Forging Fighters/Customization/Female/Hair", order = 0)]
    public class FemaleHair : Hair, IFemalePart { }
    
    [CreateAssetMenu(fileName = "Eyes", menuName = "Forging Fighters/Customization/Female/Eyes", order = 1)]
    public class FemaleEyes : Eyes, IFemalePart { }
    
    [CreateAssetMenu(fileName = "Mouth", menuName = "Forging Fighters/Customization/Female/Mouth", order = 2)]
    public class FemaleMouth : Mouth, IFemalePart { }
}
