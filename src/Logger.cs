using UnityEngine;

/// <summary>
/// The game's global log, written through Unity's Debug.
/// </summary>
public static class Logger
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void Error(string msg)
    {
        Debug.LogError(msg);
    }
}
