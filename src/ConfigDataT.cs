using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Config table of row type T, read once from Resources/Config/&lt;T&gt;.json (an object keyed by row id).
/// </summary>
public static class ConfigDataT<T>
{
    public static Dictionary<int, T> dataMap = Load();

    private static Dictionary<int, T> Load()
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/" + typeof(T).Name);
        if (asset == null)
        {
            Logger.Error("Missing config " + typeof(T).Name);
            return new Dictionary<int, T>();
        }
        return JsonConvert.DeserializeObject<Dictionary<int, T>>(asset.text);
    }
}
