namespace EvneTec.Infra.SparkServices.Interfaces
{
    /// <summary>
    /// Marks a model parsed from a server response.
    /// </summary>
    public interface IBaseModel
    {
    }
}
