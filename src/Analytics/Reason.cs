namespace EvneTec.ForgingFighters.Analytics
{
    /// <summary>
    /// Why a store was opened, sent to analytics by name; set on openers in the scenes.
    /// </summary>
    public enum Reason
    {
    }
}
