namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Fighter gender; the number indexes gender-ordered arrays and comes from the server.
    /// </summary>
    public enum Gender
    {
        Male = 0,
        Female = 1
    }
}
