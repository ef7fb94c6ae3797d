/// <summary>
/// Plain singleton, created on first use (safe in field initializers).
/// </summary>
public class SingletonNoMono<T> where T : class, new()
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null) mInstance = new T();
            return mInstance;
        }
    }
}
