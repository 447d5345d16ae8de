namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Marker for the type-specific data of an item.
    /// </summary>
    public interface IItemDataModel
    {
    }
}
