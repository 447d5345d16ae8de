namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Kind of equipment piece, as numbered by the server; the name is part of asset paths.
    /// </summary>
    public enum EquipmentType
    {
        Headgear,
        Gloves,
        Boots,
        Uniform
    }
}
