namespace EvneTec.Infra.Core
{
    /// <summary>
    /// Whether the player may navigate away from the current screen (turned off during battles).
    /// </summary>
    public class NavigationManager
    {
        public bool Enabled { get; set; } = true;
    }
}
