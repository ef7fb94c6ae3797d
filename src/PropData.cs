using System.Collections.Generic;

public class PropData
{
    /// <summary>0 value, 1 magnet, 2 dash, 3 magic wand.</summary>
    public int type;
    /// <summary>Milliseconds.</summary>
    public int basisTime;
    public Dictionary<int, int> hitBarrierOutput;
    public int uiScore;
    public string tips;
    public string name;
}
