/*
 * Abstract category for mouth parts; male and female mouth assets derive from it.
 */
namespace EvneTec.ForgingFighters.Character.Appearance {
    public abstract class Mouth : AppearancePart { }
}
