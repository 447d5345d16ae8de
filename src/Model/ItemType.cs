namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Kind of inventory or market item, as numbered by the server; only equipment exists.
    /// </summary>
    public enum ItemType
    {
        EQUIPMENT = 1
    }
}
