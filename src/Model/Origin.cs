namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// A fighter's origin: the index into the server's origin list, no name of its own.
    /// </summary>
    public enum Origin
    {
    }
}
