namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Training centre state from the server; a missing state reads as Idle.
    /// </summary>
    public enum TrainState
    {
        Idle = 0,
        Training,
        WasTraining
    }
}
