namespace EvneTec.ForgingFighters.Notification
{
    /// <summary>
    /// A place in the game that can show a notification badge.
    /// </summary>
    public enum NotificationType
    {
        Shop,
        TrainingCenter
    }
}
