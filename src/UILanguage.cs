/// <summary>
/// UI texts shown in tips.
/// </summary>
public static class UILanguage
{
    public static string Activity = "活动暂未开放，敬请期待！";
    public static string RoleUnlock = "当前角色未解锁！";
}
