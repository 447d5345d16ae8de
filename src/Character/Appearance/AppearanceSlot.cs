namespace EvneTec.ForgingFighters.Character.Appearance {
    /// <summary>
    /// A skeleton slot that an appearance part is drawn into.
    /// </summary>
    public enum AppearanceSlot {
        HairA,
        HairB,
        Eyes,
        Mouth
    }
}
