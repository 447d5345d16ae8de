namespace EvneTec.ForgingFighters.Character.Appearance {
    /// <summary>
    /// Marks an appearance part for male fighters.
    /// </summary>
    public interface IMalePart { }
}
