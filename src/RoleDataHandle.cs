using System.Collections.Generic;

/// <summary>
/// The player's roles: level by role id (0 = locked) and the selected role.
/// </summary>
public class RoleDataHandle
{
    public int curRoleID = 1101;
    public Dictionary<int, int> RoleStateDic = new Dictionary<int, int>();

    public RoleDataHandle()
    {
        foreach (int id in ConfigDataT<RoleData>.dataMap.Keys) RoleStateDic[id] = id == curRoleID ? 1 : 0;
    }

    public bool CheckRoleUnlock(int roleId)
    {
        int level;
        return RoleStateDic.TryGetValue(roleId, out level) && level > 0;
    }

    public bool CheckIsLevelMax(int roleId)
    {
        int level;
        return RoleStateDic.TryGetValue(roleId, out level) && level >= ConfigDataT<RoleData>.dataMap[roleId].maxLevel;
    }
}
