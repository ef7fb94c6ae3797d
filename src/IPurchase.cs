/// <summary>
/// Listener of store results, registered with PurchaseManager.
/// </summary>
public interface IPurchase
{
    void onPurchaseSuccessed(int type);
    void onPurchaseFailed();
}
