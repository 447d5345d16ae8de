namespace EvneTec.ForgingFighters.Character.Appearance {
    /// <summary>
    /// Marks an appearance part for female fighters.
    /// </summary>
    public interface IFemalePart { }
}
