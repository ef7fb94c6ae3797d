using System.Collections.Generic;

public class RecordMissionData
{
    public Dictionary<int, int> reward;
    public string missionIcon;
    public string missionContent;
    public int parameter;
    public EnumDataDef.EndlessTaskType taskType;
    /// <summary>Follow-up task, 0 for none.</summary>
    public int backId;
    /// <summary>Prerequisite task, 0 for none.</summary>
    public int forntId;
}
