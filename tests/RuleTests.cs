/*
 * Checks game rules directly through their managers and logic classes, mostly without the UI: the
 * timer, the daily task draw, prop bookkeeping, task progress and claiming, achievement chains,
 * timed gifts, hero power-ups, the role gift choice and object pools. Each test starts from a
 * freshly booted game, so counts such as 2000 of prop 10041 are a new player's.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's rules: timers, the daily draw, props, tasks, gifts, skills and pools.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void TimerFiresOnceTicksItsIntervalAndRearmsOnReset()
    {
        int ends = 0, ticks = 0;
        Timer timer = Timer.CreateTimer(0.35f, pt => ends++);
        timer.SetIntervalCallback(0.1f, pt => ticks++);
        // Ten updates of 0.05 give 0.5 seconds: the end fires once at 0.35, and the interval ticks
        // at 0.1, 0.2 and 0.3, with no tick after the timer has ended.
        for (int i = 0; i < 10; i++) timer.Update(0.05f);
        Assert.Equal(1, ends);
        Assert.Equal(3, ticks);
        timer.Reset();
        // After Reset the timer counts from zero again: 0.2 seconds is short of 0.35, and 0.4 in
        // total fires the second end.
        timer.Update(0.2f);
        Assert.Equal(1, ends);
        timer.Update(0.2f);
        Assert.Equal(2, ends);
    }

    [Fact]
    public void DailyDrawIsDistinctInRangeAndCheckedBySize()
    {
        RandomLogic logic = new RandomLogic();
        // Eight distinct ids are drawn from 52101 to 52122; RandomArrayEffect accepts a draw only
        // when it has eight distinct ids inside that range.
        List<int> draw = logic.RandomArray(52101, 52122, 8);
        Assert.Equal(8, new HashSet<int>(draw).Count);
        Assert.All(draw, id => Assert.InRange(id, 52101, 52122));
        Assert.True(logic.RandomArrayEffect(draw));
        Assert.False(logic.RandomArrayEffect(draw.GetRange(0, 7)));
        draw[1] = draw[0];
        Assert.False(logic.RandomArrayEffect(draw));
        draw[1] = 52123;
        Assert.False(logic.RandomArrayEffect(draw));
        Assert.False(logic.RandomArrayContain(null, 52101));
    }

    [Fact]
    public void AllAddUnlocksRolesAndPetsAndMinusPropRefusesWhenShort()
    {
        PlayerData data = Player;
        data.AllAdd(3101);
        data.AllAdd(50001);
        data.AllAdd(51002, 3);
        data.AllAdd(10045, 2);
        Assert.True(DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(3101));
        Assert.True(DataCenter.Instance.PetDataHandle.CheckPetUnlock(50001));
        Assert.Equal(3, DataCenter.Instance.PetDataHandle.PetFoodDic[51002]);
        // Taking 3 of a prop held twice fails and leaves the 2 untouched; taking exactly 2
        // succeeds and leaves 0.
        Assert.False(data.MinusProp(10045, 3));
        Assert.Equal(2, data.GetProp(10045));
        Assert.True(data.MinusProp(10045, 2));
        Assert.Equal(0, data.GetProp(10045));
    }

    [Fact]
    public void RunEventsMoveTasksToClaimableAndClaimGrantsTheFirstReward()
    {
        Player.DailyNum = new List<int> { 52103 };
        // Only the drawn task 52103 counts events: 14 is not enough, one more makes 15 and state
        // 1, and task 52108, outside the draw, stays at 0.
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MagnetCnt, 14);
        Assert.Equal(0, Player.TaskState[52103]);
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MagnetCnt, 1);
        Assert.Equal(1, Player.TaskState[52103]);
        Assert.Equal(15, Player.TaskCount[52103]);
        Assert.Equal(0, Player.TaskCount[52108]);
        new TaskLogic().TaskLogicCanGetProp(52103);
        // Claiming twice pays once: 2000 plus 300 gives 2300, and later events leave the claimed
        // state 2 alone.
        new TaskLogic().TaskLogicCanGetProp(52103);
        Assert.Equal(2, Player.TaskState[52103]);
        Assert.Equal(2300, Player.GetProp(10041));
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MagnetCnt, 20);
        Assert.Equal(2, Player.TaskState[52103]);
    }

    [Fact]
    public void AchievementsShowOnlyAfterTheirPrerequisiteIsClaimed()
    {
        Show<TaskPanel>(2);
        // Each tab build adds its rows again beside the earlier ones, so the ids are compared as a set.
        SortedSet<int> shown = new SortedSet<int>();
        foreach (UITaskDot row in Panel<TaskPanel>().GetComponentsInChildren<UITaskDot>()) shown.Add(row.index);
        Assert.Equal(new[] { 52301, 52303 }, shown);
        // Once 52301 is claimed, the rebuilt panel shows 52302 in its place, while 52303 stays.
        Player.TaskState[52301] = 2;
        Panel<TaskPanel>().Hide();
        Show<TaskPanel>(2);
        shown.Clear();
        foreach (UITaskDot row in Panel<TaskPanel>().GetComponentsInChildren<UITaskDot>()) shown.Add(row.index);
        Assert.Equal(new[] { 52302, 52303 }, shown);
    }

    [Fact]
    public void TimedGiftWaitsForItsLevelAndCooldown()
    {
        PlayerData data = Player;
        data.PigAwardsTime[0] = System.DateTime.Now.AddHours(-3).ToString();
        string claimed = data.PigAwardsTime[1] = System.DateTime.Now.AddHours(-9).ToString();
        DataCenter.Instance.PassData.curUnlockPass = 4;
        // With level 4 unlocked, the first gift claimed 3 hours ago and the second 9 hours ago,
        // only the second gift is shown as ready.
        Transform content = Show<PassSelectPanel>().transform.Find("PassScrollView/Content");
        Assert.False(content.Find("GiftPoint1/Cont").gameObject.activeSelf);
        Assert.True(content.Find("GiftPoint2/Cont").gameObject.activeSelf);
        Assert.False(content.Find("GiftPoint3/Cont").gameObject.activeSelf);
        Engine.Click(content.Find("GiftPoint2/Cont/Idle").gameObject);
        Panel<GetPropPanel>().Hide();
        // Claiming it pays 30 of prop 10042 (100 to 130), stamps a new claim time and hides the
        // gift.
        Assert.Equal(130, Player.GetProp(10042));
        Assert.NotEqual(claimed, Player.PigAwardsTime[1]);
        Assert.False(content.Find("GiftPoint2/Cont").gameObject.activeSelf);
    }

    [Fact]
    public void InvincibilityStacksAndPetSkillsLengthenPowerUps()
    {
        DataCenter.Instance.PetDataHandle.curPetId = 50001;
        ZhuzhuXia hero = StartRun();
        hero.InvincibleTime = -0.01f;
        hero.AnimController.TouchObstacle(true, 1);
        // The hit adds 1.5 seconds to the current value, so -0.01 becomes 1.49.
        Assert.Equal(1.49f, hero.InvincibleTime, 3);

        hero.Magnet(10005);
        Engine.Run(9f);
        // With pet 50001 the magnet is still running after 9 seconds and has ended by 10.1.
        Assert.True(hero.AnimController.AnimStateCheck(10));
        Engine.Run(1.1f);
        Assert.False(hero.AnimController.AnimStateCheck(10));
    }

    [Fact]
    public void RoleGiftIsTheLowestRowWithALockedRole()
    {
        Assert.Equal(95, GiftManager.Instance.GetGiftType());
        Assert.True(GiftManager.Instance.IsOpenGiftUIAfterReborn());
        PlayerData data = Player;
        data.AllAdd(3101);
        // The new player gets gift type 95; owning role 3101 changes the choice to 0.
        Assert.Equal(0, GiftManager.Instance.GetGiftType());
    }

    [Fact]
    public void PoolsReuseDespawnedCopies()
    {
        Transform first = SpawnManager.Instance.SpawnItem("Test", "10001", 1);
        SpawnManager.Instance.DespawnItem(first);
        Assert.False(first.gameObject.activeSelf);
        Transform second = SpawnManager.Instance.SpawnItem("Test", "10001", 1);
        // A despawned copy is reactivated and handed out again, while a second spawn made with the
        // first still out builds another; an unknown name gives null.
        Assert.Same(first, second);
        Assert.True(second.gameObject.activeSelf);
        Assert.NotSame(second, SpawnManager.Instance.SpawnItem("Test", "10001", 1));
        Assert.Null(SpawnManager.Instance.SpawnItem("Test", "nothing", 1));
    }
}
