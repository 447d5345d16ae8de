namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// A list of battle entries shown by BattleListUI.
    /// </summary>
    public interface IBattleListModel
    {
        IBattleItemModel[] Items { get; }
    }
}
