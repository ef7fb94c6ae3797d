using System;
using System.Collections.Generic;

/// <summary>
/// Counts run events (jumps, magnets, broken obstacles...) into the task progress.
/// </summary>
public class EndlessTaskManager : SingletonNoMono<EndlessTaskManager>
{
    /// <summary>
    /// Adds count to every task of that type; nothing is saved until SaveEndlessData or the next
    /// scene change.
    /// </summary>
    public void SendTaskMsg(EnumDataDef.EndlessTaskType type, int count)
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        // Only today's drawn daily tasks count.
        AddCount(data, ConfigDataT<DayMissionData>.dataMap, m => m.taskType, m => m.parameter, type, count, data.DailyNum);
        AddCount(data, ConfigDataT<GrowMissionData>.dataMap, m => m.taskType, m => m.parameter, type, count);
        AddCount(data, ConfigDataT<RecordMissionData>.dataMap, m => m.taskType, m => m.parameter, type, count);
    }

    public void SaveEndlessData()
    {
        DataCenter.Instance.PlayerData = DataCenter.Instance.PlayerData;
    }

    private static void AddCount<T>(PlayerData data, Dictionary<int, T> missions, Func<T, EnumDataDef.EndlessTaskType> taskType,
        Func<T, int> parameter, EnumDataDef.EndlessTaskType type, int count, List<int> only = null)
    {
        foreach (KeyValuePair<int, T> kv in missions)
        {
            if (taskType(kv.Value) != type || only != null && !only.Contains(kv.Key))
            {
                continue;
            }
            int old, state;
            data.TaskCount.TryGetValue(kv.Key, out old);
            data.TaskCount[kv.Key] = old + count;
            data.TaskState.TryGetValue(kv.Key, out state);
            if (state == 0 && old + count >= parameter(kv.Value))
            {
                data.TaskState[kv.Key] = 1;
            }
        }
    }
}
