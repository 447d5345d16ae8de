namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Result of buying or selling an item, which also changes the wallet.
    /// </summary>
    public interface IMarketItemResultModel : IUseItemResultModel
    {
        WalletModel Wallet { get; }
    }
}
