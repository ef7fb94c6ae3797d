// Stand-in for the app store's billing SDK: every order is answered at once, unpaid unless a test sets PaysOrder.
using System;
using UnityEngine;

namespace Billing;

public static class AppStore
{
    public static Func<int, bool> PaysOrder;

    public static void Order(int item, Action<int> onPaid, Action<int> onFailed)
    {
        bool paid = PaysOrder != null && PaysOrder(item);
        Engine.Write("[log] store order " + item + (paid ? " paid" : " unpaid"));
        if (paid) { if (onPaid != null) onPaid(item); }
        else if (onFailed != null) onFailed(item);
    }
}
