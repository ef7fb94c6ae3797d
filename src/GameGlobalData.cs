using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Global settings, read from Resources/Config/GameGlobalData.json.
/// </summary>
public class GameGlobalData
{
    public float magicwandPropScoperadius;
    public float resurgenceUiClose;
    /// <summary>Seconds.</summary>
    public float resurgenceUiCloseTime;
    public float roleSelectChangeTimeUI;
    /// <summary>Milliseconds.</summary>
    public float roleInvincibleTime;
    public int energyCost;
    public int roleMaxHp;

    public GameGlobalData()
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/GameGlobalData");
        // Without the file every field keeps its default of 0. PopulateObject sets only the fields
        // named in the JSON.
        if (asset != null) JsonConvert.PopulateObject(asset.text, this);
    }
}
