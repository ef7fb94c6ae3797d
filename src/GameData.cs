using UnityEngine;

/// <summary>
/// State of the current run.
/// </summary>
public class GameData : SingletonNoMono<GameData>
{
    public Transform Player;
    public Vector3 RolePos;
    public float HitGroundY;
    public int CurHp;
    public int MaxHp;
    public int Score;
    public int ItemCount;
    public int StuckState;
    public int KillObstacle;
    public bool IsPlaying;
    public bool IsLose;
    public bool IsWin;
    public int MagnetUseNum;
    public int FlyUseNum;
    public int SingleJumprNum;
    public int MultJumprNum;
    public float Distance;
    public float GetItemTime;
    public int ItemVoiceIndex;

    public GameData()
    {
        Clear();
    }

    /// <summary>
    /// Resets the run's values; the Player root is kept by RoleService.
    /// </summary>
    public void Clear()
    {
        RolePos = Vector3.zero;
        HitGroundY = 0;
        MaxHp = SingletonNoMono<GameGlobalData>.Instance.roleMaxHp;
        CurHp = MaxHp;
        Score = ItemCount = StuckState = KillObstacle = 0;
        MagnetUseNum = FlyUseNum = SingleJumprNum = MultJumprNum = ItemVoiceIndex = 0;
        IsPlaying = IsLose = IsWin = false;
        Distance = GetItemTime = 0;
    }

    public void AddScore(int score)
    {
        Score += score;
    }

    /// <summary>
    /// At 0 hp the running role starts its death sequence.
    /// </summary>
    public void MinusHp(int hp)
    {
        CurHp -= hp;
        if (CurHp <= 0)
        {
            CurHp = 0;
            Role role = RoleService.Instance.GetRunningRole();
            if (role != null) role.AnimController.CreateDeadItems();
        }
    }
}
