using System.Collections.Generic;

/// <summary>
/// Places store orders and passes each result to every registered listener.
/// </summary>
public class PurchaseManager : SingletonNoMono<PurchaseManager>
{
    private List<IPurchase> mListeners = new List<IPurchase>();

    public void RegisterNotify(IPurchase listener)
    {
        if (!mListeners.Contains(listener))
        {
            mListeners.Add(listener);
        }
    }

    public void UnRegisterNotify(IPurchase listener)
    {
        mListeners.Remove(listener);
    }

    public void OrderItem(int action)
    {
        // Listeners are walked over a copy, because a result may close a panel that unregisters.
        Billing.AppStore.Order(action,
            item => { foreach (IPurchase l in new List<IPurchase>(mListeners)) l.onPurchaseSuccessed(item); },
            item => { foreach (IPurchase l in new List<IPurchase>(mListeners)) l.onPurchaseFailed(); });
    }
}
