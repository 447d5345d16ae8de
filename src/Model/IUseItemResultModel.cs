namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Result of using an item: the new inventory and the used item's data.
    /// </summary>
    public interface IUseItemResultModel
    {
        ItemListModel Inventory { get; }
        IUseItemDataModel Data { get; }
    }
}
