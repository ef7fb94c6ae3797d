using System.Collections.Generic;

/// <summary>
/// Rewards for GetPropPanel: item id to count, the icon path prefix and the title sprite name.
/// </summary>
public class GetPropContextInfo
{
    public Dictionary<int, int> Items;
    public string IconPathPrefix;
    public string TitleSpriteName;

    public GetPropContextInfo(Dictionary<int, int> items, string iconPathPrefix, string titleSpriteName)
    {
        Items = items;
        IconPathPrefix = iconPathPrefix;
        TitleSpriteName = titleSpriteName;
    }
}
