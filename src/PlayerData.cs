using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The player's currencies, props, settings, task progress and guide progress.
/// </summary>
public class PlayerData
{
    /// <summary>Parent of the UI sounds; set at start, not saved.</summary>
    [JsonIgnore]
    public UnityEngine.Transform UICameraTrans;

    public Dictionary<int, int> Props = new Dictionary<int, int> { { 10041, 2000 }, { 10042, 100 }, { 10043, 1 } };
    public int Energy = 30;
    /// <summary>Bit flags of the settings toggles: 0 music, 1 sound, 2 the third toggle.</summary>
    public int GameCtlState = 3;
    public bool IsMusicOpen = true;
    public bool IsSoundOpen = true;
    public Dictionary<int, int> TaskState = new Dictionary<int, int>();
    public Dictionary<int, int> TaskCount = new Dictionary<int, int>();
    public List<int> DailyNum = new List<int>();
    public bool IsThirdPassFirstWin;
    public List<int> FinishedGuides = new List<int>();
    /// <summary>Guide groups reached, indices 1 to 5.</summary>
    public int[] GuideGroup = new int[6];
    public int SuperQiangBought;
    /// <summary>Claim times of the three timed level-select gifts.</summary>
    public string[] PigAwardsTime;
    public int Credit = 1;
    public EnumDataDef.GiftState GiftState;
    public int BattleSpaceState;

    public PlayerData()
    {
        foreach (int id in ConfigDataT<DayMissionData>.dataMap.Keys) AddTask(id);
        foreach (int id in ConfigDataT<GrowMissionData>.dataMap.Keys) AddTask(id);
        foreach (int id in ConfigDataT<RecordMissionData>.dataMap.Keys) AddTask(id);
        string longAgo = new DateTime(2000, 1, 1).ToString();
        PigAwardsTime = new string[] { longAgo, longAgo, longAgo };
    }

    private void AddTask(int id)
    {
        TaskState[id] = 0;
        TaskCount[id] = 0;
    }

    #region Props

    public int GetProp(int id)
    {
        int count;
        return Props.TryGetValue(id, out count) ? count : 0;
    }

    /// <summary>
    /// A role or pet id unlocks it, a pet food id adds to the food stock, any other id to the props.
    /// </summary>
    public void AllAdd(int id, int count = 1)
    {
        if (ConfigDataT<RoleData>.dataMap.ContainsKey(id))
        {
            RoleDataHandle handle = DataCenter.Instance.RoleDataHandle;
            if (!handle.CheckRoleUnlock(id)) handle.RoleStateDic[id] = 1;
        }
        else if (ConfigDataT<PetData>.dataMap.ContainsKey(id))
        {
            PetDataHandle handle = DataCenter.Instance.PetDataHandle;
            if (!handle.CheckPetUnlock(id)) handle.PetStateDic[id] = 1;
        }
        else if (ConfigDataT<PetFoodData>.dataMap.ContainsKey(id))
        {
            Dictionary<int, int> foods = DataCenter.Instance.PetDataHandle.PetFoodDic;
            int stock;
            foods.TryGetValue(id, out stock);
            foods[id] = stock + count;
        }
        else
        {
            Props[id] = GetProp(id) + count;
        }
    }

    /// <summary>
    /// Refuses, keeping the count, when the player has fewer than count.
    /// </summary>
    public bool MinusProp(int id, int count)
    {
        if (GetProp(id) < count)
        {
            return false;
        }
        Props[id] = GetProp(id) - count;
        return true;
    }

    #endregion

    #region Settings

    public bool GameCtlStateCheck(int bit)
    {
        return (GameCtlState & (1 << bit)) != 0;
    }

    public void GameCtlStateAdd(int bit)
    {
        GameCtlState |= 1 << bit;
    }

    public void GameCtlStateMin(int bit)
    {
        GameCtlState &= ~(1 << bit);
    }

    #endregion

    public void GameBattleSpaceStateChange(int state)
    {
        BattleSpaceState = state;
    }

    public void SaveConfigData()
    {
        DataCenter.Instance.Save();
    }
}
