/// <summary>
/// Game-wide commands called from items and panels.
/// </summary>
public static class GameCommand
{
    private static string mBuyInfoVoice;

    /// <summary>
    /// Grants a picked-up prop: power-ups start on the running role, other props add their score.
    /// flyId names the counter the prop flew to and does not change the value.
    /// </summary>
    public static void AddValueByPropID(int id, int flyId)
    {
        PropData data = ConfigDataT<PropData>.dataMap[id];
        Role role = RoleService.Instance.GetRunningRole();
        if (data.type == 1 && role != null)
        {
            role.Magnet(id);
        }
        else if (data.type == 2 && role != null)
        {
            role.Dash(id);
        }
        else if (data.type == 3 && role != null)
        {
            role.MagicWand(id);
        }
        else
        {
            GameData.Instance.AddScore(data.uiScore);
            GameData.Instance.ItemCount++;
        }
    }

    /// <summary>
    /// Plays the shown role's introduction line, replacing the one still playing.
    /// </summary>
    public static void PlayBuyInfoVoice(int roleId)
    {
        StopBuyInforVoice();
        mBuyInfoVoice = "RoleInfo" + roleId;
        AudioManager.Instance.PlayAudio(mBuyInfoVoice, DataCenter.Instance.PlayerData.UICameraTrans);
    }

    public static void StopBuyInforVoice()
    {
        if (mBuyInfoVoice != null)
        {
            AudioManager.Instance.StopAudio(mBuyInfoVoice);
            mBuyInfoVoice = null;
        }
    }
}
