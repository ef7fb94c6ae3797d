using System.Collections.Generic;

public class DayMissionData
{
    public Dictionary<int, int> reward;
    public string missionIcon;
    public string missionContent;
    /// <summary>Target count; 0 can be claimed at once.</summary>
    public int parameter;
    /// <summary>The run event that counts toward it.</summary>
    public EnumDataDef.EndlessTaskType taskType;
}
