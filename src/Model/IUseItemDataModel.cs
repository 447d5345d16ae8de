namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Marker for the type-specific data returned when an item is used, bought or sold.
    /// </summary>
    public interface IUseItemDataModel
    {
    }
}
