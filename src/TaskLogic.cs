using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Task state changes behind TaskPanel and UITaskDot. TaskState: 0 go finish, 1 can claim,
/// 2 claimed (the BtnState values).
/// </summary>
public class TaskLogic
{
    #region Ready to claim
    public void TaskPanelSave()
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        MarkReached(data, ConfigDataT<DayMissionData>.dataMap, m => m.parameter);
        MarkReached(data, ConfigDataT<GrowMissionData>.dataMap, m => m.parameter);
        MarkReached(data, ConfigDataT<RecordMissionData>.dataMap, m => m.parameter);
        DataCenter.Instance.PlayerData = data;
    }

    public void TaskLogic_GrowUPTask_Init()
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        MarkReached(data, ConfigDataT<GrowMissionData>.dataMap, m => m.parameter);
        DataCenter.Instance.PlayerData = data;
    }

    public void TaskLogic_AchievementTask_Init()
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        MarkReached(data, ConfigDataT<RecordMissionData>.dataMap, m => m.parameter);
        DataCenter.Instance.PlayerData = data;
    }

    /// <summary>
    /// Unfinished tasks whose count reached their target become claimable. A target of 0 is left
    /// alone: UITaskDot already shows those as claimable.
    /// </summary>
    private static void MarkReached<T>(PlayerData data, Dictionary<int, T> missions, Func<T, int> parameter)
    {
        foreach (KeyValuePair<int, T> kv in missions)
        {
            int target = parameter(kv.Value);
            int state, count;
            data.TaskState.TryGetValue(kv.Key, out state);
            data.TaskCount.TryGetValue(kv.Key, out count);
            if (state == 0 && target > 0 && count >= target)
            {
                data.TaskState[kv.Key] = 1;
            }
        }
    }
    #endregion

    #region Claim and go
    /// <summary>
    /// Grants the task's first reward and marks it claimed, once.
    /// </summary>
    public void TaskLogicCanGetProp(int missionId)
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        // A row left on screen from an earlier build of the tab must not pay a claimed task again.
        if (data.TaskState[missionId] == 2)
        {
            return;
        }
        Dictionary<int, int> reward = RewardOf(missionId);
        if (reward != null)
        {
            foreach (KeyValuePair<int, int> kv in reward)
            {
                data.AllAdd(kv.Key, kv.Value);
                break;
            }
        }
        data.TaskState[missionId] = 2;
        DataCenter.Instance.PlayerData = data;

        // Lets an open TaskPanel refresh its tab dots.
        PropManager.Instance.PropDetailItem(new PropTotalInfo(3110, Vector3.zero, 0, EnumDataDef.GameOtherInfo.PropInfo, EnumDataDef.GameOtherInfo.TaskInfo));
    }

    /// <summary>
    /// Every task counts run events, so each one is done from level select.
    /// </summary>
    public void TaskLogicIndexGoTo(int missionId)
    {
        UIManager.Instance.HidePanel<TaskPanel>();
        GameStateManager.Instance.ChangeGS<GSSelect>();
    }

    private static Dictionary<int, int> RewardOf(int missionId)
    {
        DayMissionData day;
        GrowMissionData grow;
        RecordMissionData record;
        if (ConfigDataT<DayMissionData>.dataMap.TryGetValue(missionId, out day))
        {
            return day.reward;
        }
        if (ConfigDataT<GrowMissionData>.dataMap.TryGetValue(missionId, out grow))
        {
            return grow.reward;
        }
        if (ConfigDataT<RecordMissionData>.dataMap.TryGetValue(missionId, out record))
        {
            return record.reward;
        }
        return null;
    }
    #endregion
}
