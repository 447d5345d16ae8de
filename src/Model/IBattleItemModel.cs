namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// One entry of a battle list (an opponent or an offline battle).
    /// </summary>
    public interface IBattleItemModel
    {
        string ID { get; }
    }
}
