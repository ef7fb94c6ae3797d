using UnityEngine;

/// <summary>
/// MonoBehaviour singleton; the first use creates its GameObject.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            // Unity's == also treats a destroyed instance as missing, so it is created again.
            if (mInstance == null)
            {
                mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return mInstance;
        }
    }
}
