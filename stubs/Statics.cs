// Stand-in for Unity's static services: Time, Input/KeyCode, Application, Resources, Debug, Gizmos and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float time { get; internal set; }
    public static float unscaledTime { get; internal set; }
    public static float timeScale { get; set; } = 1f;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static int frameCount { get; internal set; }
}

/// <summary>
/// Holds only these keys, numbered from 0, unlike Unity's, where Space is 32 and A is 97, so casts
/// between int and KeyCode disagree.
/// </summary>
public enum KeyCode
{
    Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.s_KeysDown.Contains(key);
    public static bool GetKey(KeyCode key) => Engine.s_KeysHeld.Contains(key);
    public static bool GetKeyUp(KeyCode key) => Engine.s_KeysUp.Contains(key);
}

public static class Application
{
    public static string loadedLevelName { get; internal set; } = "Main";
    public static AsyncOperation LoadLevelAsync(string levelName) => Engine.LoadLevel(levelName);
    public static void Quit() { Engine.Quit(); }
    /// <summary>
    /// Read from GAME_DATA_DIR, or else a userdata folder in the working directory, and each read
    /// creates the folder; Unity gives a fixed folder per platform.
    /// </summary>
    public static string persistentDataPath
    {
        get
        {
            var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "userdata");
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}

public static class Resources
{
    static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

    public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    public static Object Load(string path, Type type)
    {
        string key = type.FullName + "|" + path;
        if (s_Cache.TryGetValue(key, out var hit)) return hit;
        string file = Path.Combine(Engine.ResourcesRoot, path);
        Object o = null;
        if ((type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".txt"))
        {
            string gk = typeof(GameObject).FullName + "|" + path;
            if (!s_Cache.TryGetValue(gk, out var g)) s_Cache[gk] = g = Views.Parse(File.ReadAllLines(file + ".txt"));
            o = typeof(Component).IsAssignableFrom(type) ? ((GameObject)g).GetComponent(type) : g;
        }
        else if ((type == typeof(TextAsset) || type == typeof(Object)) && File.Exists(file + ".json"))
            o = new TextAsset(File.ReadAllText(file + ".json")) { name = path };
        else if (type != typeof(Object) && typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)
                 && type != typeof(GameObject) && type != typeof(TextAsset) && !type.IsAbstract)
        {
            o = (Object)Activator.CreateInstance(type, true);   // no art or sound: a blank placeholder named by its path
            o.name = path;
        }
        if (o == null) return null;
        return s_Cache[key] = o;
    }
    public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
}

public static class Debug
{
    public static void Log(object message) { Engine.Write("[log] " + message); }
    /// <summary>
    /// Warnings and errors come out as plain log lines, with nothing to tell them apart from Log.
    /// </summary>
    public static void LogWarning(object message) { Log(message); }
    public static void LogError(object message) { Log(message); }
}

public static class Gizmos
{
    public static void DrawLine(Vector3 from, Vector3 to) { }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
