namespace EvneTec.ForgingFighters.Analytics
{
    /// <summary>
    /// The screen a store was opened from, sent to analytics by name.
    /// </summary>
    public enum Context
    {
        OpponentList,
        TrainingCenter
    }
}
