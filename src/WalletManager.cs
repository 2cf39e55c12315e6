/// <summary>
/// Lazily created singleton over the player settings: earned and bought coins are added under Money
/// and PurchaseMoney, each saved at once, and the first-purchase check is whether the purchase
/// manager's count is still 0.
/// </summary>
public class WalletManager
{
    public const string MONEY = "Money";
    public const string PURCHASE_MONEY = "PurchaseMoney";
    private static WalletManager mInstance;

    public static WalletManager Instance()
    {
        if (mInstance == null)
            mInstance = new WalletManager();
        return mInstance;
    }

    public virtual void MoneyAddition(int count)
    {
        PlayerSettingsManager.Instance().AddUInt(MONEY, count);
    }

    // The coins bought.
    public virtual void PurchaseMoneyAddition(int count)
    {
        PlayerSettingsManager.Instance().AddUInt(PURCHASE_MONEY, count);
    }

    public virtual bool CanFristPurchase()
    {
        return PurchaseManager.Instance().GetPurchaseCount() == 0;
    }
}
