namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// A trainable fighter attribute, as numbered by the server.
    /// </summary>
    public enum FighterAttribute
    {
        Strength,
        Resistance,
        Dexterity,
        Luck
    }
}
