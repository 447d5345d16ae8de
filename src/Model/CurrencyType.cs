namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Server currency number: coins are currency1, gold (XCOINS) is currency2.
    /// </summary>
    public enum CurrencyType
    {
        COINS = 1,
        XCOINS = 2
    }
}
