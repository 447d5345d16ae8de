namespace EvneTec.ForgingFighters.Character {
    /// <summary>
    /// A fighter action, as numbered in the server's battle steps.
    /// </summary>
    public enum ActionID {
        Attack,
        Counter,
        Base,
        BaseIdle,
        Death,
        Dodge,
        Idle,
        Retreat,
        Sprint,
        TakeDamage,
        TakeCounterDamage,
        Victory
    }
}
