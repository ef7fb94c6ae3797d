using System.Collections.Generic;

// Passes each notice to the registered listeners.
public class PropManager : MonoSingleton<PropManager>
{
    private readonly List<IProp> mListeners = new List<IProp>();

    public void RegisterNotify(IProp listener)
    {
        if (!mListeners.Contains(listener))
        {
            mListeners.Add(listener);
        }
    }

    public void UnRegisterNotify(IProp listener)
    {
        mListeners.Remove(listener);
    }

    public void PropDetailItem(PropTotalInfo info)
    {
        // A copy: a listener may unregister while it is told.
        foreach (IProp listener in mListeners.ToArray())
        {
            listener.PropDetailInfo(info);
        }
    }
}
