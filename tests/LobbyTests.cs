/*
 * Exercises the lobby and the screens reached from it: role browsing, buying and selecting, guide
 * steps, the task tabs, level select and settings. Tests click through UIManager paths and then
 * read panel visibility, the current game state and the player's props, so each assertion reflects
 * what the clicks changed. Where a test reboots, the second boot reads the save the first one
 * wrote, which is how persistence is checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Start, lobby, tasks, level select, settings.
/// </summary>
public class LobbyTests : GameTest
{
    /// <summary>
    /// Looked up afresh on every read, so each assertion sees the button's mode after the latest
    /// click.
    /// </summary>
    static UIButtonDot ModeButton => Find("RushModPanel/RoleChoose/UpRolebtn").GetComponent<UIButtonDot>();

    // One row a listed task in the tab, none left over from an earlier build.
    static void AssertOneRowATask(string tab)
    {
        UITaskDot[] rows = Find("TaskPanel/Tab/" + tab + "/Viewport/Content").GetComponentsInChildren<UITaskDot>(true);
        Assert.NotEmpty(rows);
        // Comparing the count of distinct indexes with the row count catches a rebuild that left
        // duplicate rows behind.
        Assert.Equal(rows.Length, rows.Select(r => r.index).Distinct().Count());
        // State 2 is what a claimed task reaches, so no claimed task may still be listed.
        Assert.All(rows, r => Assert.NotEqual(2, Player.TaskState[r.index]));
    }

    [Fact]
    public void StartShowsMainPanelForANewPlayer()
    {
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
        Assert.True(IsShown<MainPanel>());
        Assert.Equal(1101, DataCenter.Instance.RoleDataHandle.curRoleID);
        Assert.Equal(0, Player.TaskState[52122]);
    }

    [Fact]
    public void SaveSurvivesARestart()
    {
        PlayerData data = Player;
        data.AllAdd(10042, 5);
        DataCenter.Instance.PlayerData = data;
        Boot();
        // The new player's 100 plus the 5 added gives 105, so the value survived the reboot.
        Assert.Equal(105, Player.GetProp(10042));
    }

    [Fact]
    public void LobbyStepsThroughRolesAndSelects()
    {
        Show<RushModPanel>();
        Assert.True(Saw("[anim] 1101 trigger ShowTrigger") && Saw("[anim] 50002 trigger ShowTrigger") && Saw("[anim] 61101 trigger ShowTrigger"));
        Assert.Equal(UIButtonDotMode.Stronger, ModeButton.ButtonMode);

        // Left from the starting role 1101 reaches 4101; two steps right then pass 1101 and land
        // on 2101, which is not owned, so the button offers Get.
        Click("RushModPanel/RoleChoose/LeftBtn");
        Assert.True(Saw("[anim] 4101 trigger ShowTrigger"));
        Click("RushModPanel/RoleChoose/RightBtn");
        Click("RushModPanel/RoleChoose/RightBtn");
        Assert.True(Find("RushModPanel/RoleChoose/RoleList/Dlg1/Img").activeSelf);
        Assert.False(Find("RushModPanel/RoleChoose/RoleList").transform.GetChild(1).Find("Img").gameObject.activeSelf);
        Assert.Equal(UIButtonDotMode.Get, ModeButton.ButtonMode);

        Click("RushModPanel/RoleChoose/UpRolebtn");
        Assert.True(Find("TipPanel/CancelBtn").activeSelf);
        Click("TipPanel/ConfirmBtn");
        Assert.True(DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(2101));
        // Buying 2101 takes 50 of prop 10042 from the starting 100, and the button moves from Get
        // to Using.
        Assert.Equal(50, Player.GetProp(10042));
        Assert.True(IsShown<GetPropPanel>());
        Assert.Equal(UIButtonDotMode.Using, ModeButton.ButtonMode);

        Click("RushModPanel/RoleChoose/UpRolebtn");
        // Pressing again selects the owned role, after which the button returns to Stronger.
        Assert.Equal(2101, DataCenter.Instance.RoleDataHandle.curRoleID);
        Assert.Equal(UIButtonDotMode.Stronger, ModeButton.ButtonMode);

        Click("RushModPanel/BeginBtn");
        Assert.IsType<GSSelect>(GameStateManager.Instance.pCurrentGS);
    }

    [Fact]
    public void BuyingARoleShortOrGiftOnly()
    {
        Show<RushModPanel>();
        Click("RushModPanel/RoleChoose/LeftBtn");
        Click("RushModPanel/RoleChoose/UpRolebtn");
        Click("TipPanel/ConfirmBtn");
        Engine.Frame();
        // Role 4101 is priced in prop 10041 and 2000 is not enough: the tip keeps only its confirm
        // button, and nothing is spent or unlocked.
        Assert.Equal("金币不足！", Find("TipPanel/Info").GetComponent<Text>().text);
        Assert.False(Find("TipPanel/CancelBtn").activeSelf);
        Assert.Equal(2000, Player.GetProp(10041));
        Assert.False(DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(4101));
        Click("TipPanel/ConfirmBtn");

        Click("RushModPanel/RoleChoose/LeftBtn");
        Click("RushModPanel/RoleChoose/UpRolebtn");
        // For the next role to the left, the button opens RolePackagePanel instead of a purchase
        // tip.
        Assert.True(IsShown<RolePackagePanel>());

        Player.Props[10042] = 10;
        Click("RushModPanel/RoleChoose/LeftBtn");
        Click("RushModPanel/RoleChoose/UpRolebtn");
        Click("TipPanel/ConfirmBtn");
        Engine.Frame();
        // With only 10 of prop 10042, confirming the third role's purchase opens the shop and
        // spends nothing.
        Assert.True(IsShown<ShopPanel>());
        Assert.Equal(10, Player.GetProp(10042));
    }

    [Fact]
    public void LobbyButtonsOpenTheirPanels()
    {
        Show<RushModPanel>();
        Click("RushModPanel/ListInfo/ShopBtn");
        Assert.True(IsShown<ShopPanel>());
        Click("RushModPanel/ListInfo/ActivtyBtn");
        Assert.Equal(UILanguage.Activity, Find("TipPanel/Info").GetComponent<Text>().text);
        Click("RushModPanel/ListInfo/PetBtn");
        Assert.True(IsShown<PetPanel>() && !IsShown<RushModPanel>());
        Show<RushModPanel>();
        // Returning from the pet panel leaves five entries in the role list.
        Assert.Equal(5, Find("RushModPanel/RoleChoose/RoleList").transform.childCount);
        Click("RushModPanel/BarInfo/BackBtn");
        Assert.True(IsShown<MainPanel>() && !IsShown<RushModPanel>());
    }

    [Fact]
    public void LobbyGuideStepsAndThirdPassGift()
    {
        PlayerData data = Player;
        // Guide flags and the gift flag are set on the live PlayerData, so the lobby sees them
        // without a reboot.
        data.GuideGroup[2] = 1;
        data.IsThirdPassFirstWin = true;
        Show<RushModPanel>();
        Assert.True(IsShown<GuidePanel>());
        Assert.True(IsShown<FreeTwoPackagePanel>());
        // Showing the lobby both opens the free gift panel and clears the flag.
        Assert.False(Player.IsThirdPassFirstWin);
        Click("RushModPanel/RoleChoose/UpRolebtn");
        // The guided press completes guide 11 and closes the guide panel.
        Assert.Contains(11, Player.FinishedGuides);
        Assert.False(IsShown<GuidePanel>());
        // The guided press does what the button does without the guide, and so do later presses.
        Assert.True(IsShown<CharacterPanel>() && !IsShown<RushModPanel>());
        Panel<CharacterPanel>().Hide();
        Show<RushModPanel>();
        Click("RushModPanel/RoleChoose/UpRolebtn");
        Assert.True(IsShown<CharacterPanel>());

        // With guide group 4 set, the lobby is shown twice before the pet press, which then
        // completes guide 18 and opens the pet panel.
        data.GuideGroup[4] = 1;
        Show<RushModPanel>();
        Show<RushModPanel>();
        Click("RushModPanel/ListInfo/PetBtn");
        Assert.Contains(18, Player.FinishedGuides);
        Assert.False(IsShown<GuidePanel>());
        Assert.True(IsShown<PetPanel>() && !IsShown<RushModPanel>());
    }

    [Fact]
    public void GuideSkipsToLevelSelectWhenTheRoleIsOwned()
    {
        PlayerData data = Player;
        data.GuideGroup[3] = 1;
        data.AllAdd(3101);
        DataCenter.Instance.PlayerData = data;
        Boot();
        Show<RushModPanel>();
        // With guide group 3 set and role 3101 already owned, showing the lobby sets
        // SuperQiangBought to 1 and jumps straight to level select, hiding the lobby.
        Assert.Equal(1, Player.SuperQiangBought);
        Assert.IsType<GSSelect>(GameStateManager.Instance.pCurrentGS);
        Assert.True(IsShown<PassSelectPanel>() && IsShown<CommonPanel>() && !IsShown<RushModPanel>());

        Player.GuideGroup[4] = 1;
        Show<RushModPanel>();
        // Re-showing the lobby after the skip still yields five role entries, the same count as in
        // the unguided lobby.
        Assert.Equal(5, Find("RushModPanel/RoleChoose/RoleList").transform.childCount);
    }

    [Fact]
    public void RoleAppearNoticeRefreshesTheModeButton()
    {
        Show<RushModPanel>();
        // 2101 is not owned here; the 3040 notice makes the button show Stronger, and the 3041
        // notice makes it show Using.
        DataCenter.Instance.RoleDataHandle.curRoleID = 2101;
        PropManager.Instance.PropDetailItem(new PropTotalInfo(3040, Vector3.zero, 0, EnumDataDef.GameOtherInfo.PropInfo, EnumDataDef.GameOtherInfo.RoleAppear));
        Assert.Equal(UIButtonDotMode.Stronger, ModeButton.ButtonMode);
        PropManager.Instance.PropDetailItem(new PropTotalInfo(3041, Vector3.zero, 0, EnumDataDef.GameOtherInfo.PropInfo, EnumDataDef.GameOtherInfo.RoleAppear));
        Assert.Equal(UIButtonDotMode.Using, ModeButton.ButtonMode);
    }

    [Fact]
    public void TasksClaimAndRefill()
    {
        Show<RushModPanel>();
        // Ten counted steps bring task 52301 to 10/10, so opening the achievements tab marks it
        // claimable (state 1) and lights the tab's dot.
        Player.TaskCount[52301] = 10;
        Click("RushModPanel/ListInfo/AchieveBtn");
        TaskPanel panel = Panel<TaskPanel>();
        Assert.Equal(1, Player.TaskState[52301]);
        Assert.True(panel.transform.Find("Tab/TabHead3_AchieveTacks/Dot").gameObject.activeSelf);
        UITaskDot row = panel.GetComponentsInChildren<UITaskDot>().First(r => r.index == 52301);
        Assert.Equal("10/10", row.transform.Find("ProcessTxt").GetComponent<Text>().text);
        var task = new TaskDotStruct { Path = "Image/TaskPanel/", GetProp = "10041", GetPropCount = "100", ButtonState = BtnState.BtnCanGet, Index = 52301 };
        // A refresh with no progress values hides the progress text; setting both to 10 shows it
        // again.
        row.Refresh(task);
        Assert.False(row.transform.Find("ProcessTxt").gameObject.activeSelf);
        task.ProcessCur = task.ProcessMax = 10;
        row.Refresh(task);
        Assert.True(row.transform.Find("ProcessTxt").gameObject.activeSelf);

        Engine.Click(row.transform.Find("GetBtn").gameObject);
        Assert.Equal(2, Player.TaskState[52301]);
        // Claiming moves the task to state 2, pays 100 of prop 10041 on top of the starting 2000,
        // and reuses the same row for the next task, 52302.
        Assert.Equal(2100, Player.GetProp(10041));
        Assert.True(IsShown<GetPropPanel>());
        Assert.Equal(52302, row.index);

        Click("TaskPanel/Tab/TabHead3_AchieveTacks");
        AssertOneRowATask("TabChild3_AchieveTacks");
        Click("TaskPanel/Tab/TabHead1_DailyTasks");
        Assert.True(Find("TaskPanel/Tab/TabChild1_DailyTasks").activeSelf && !Find("TaskPanel/Tab/TabChild3_AchieveTacks").activeSelf);
        Click("TaskPanel/BackBtn");
        Assert.True(IsShown<RushModPanel>());
        Click("RushModPanel/ListInfo/DutyBtn");
        // The daily tab lists eight Child1Info rows, counted including inactive ones.
        Assert.Equal(8, Panel<TaskPanel>().GetComponentsInChildren<UITaskDot>(true).Count(r => r.name.StartsWith("Child1Info")));
        AssertOneRowATask("TabChild1_DailyTasks");
        // Pressing the first daily row's button here leads to level select and closes the task
        // panel.
        Engine.Click(Panel<TaskPanel>().GetComponentInChildren<UITaskDot>().transform.Find("GetBtn").gameObject);
        Assert.IsType<GSSelect>(GameStateManager.Instance.pCurrentGS);
        Assert.False(IsShown<TaskPanel>());
    }

    [Fact]
    public void LevelSelectBuildsLevelsAndGivesTheTimedGift()
    {
        GameStateManager.Instance.ChangeGS<GSSelect>();
        PassSelectPanel panel = Panel<PassSelectPanel>();
        Assert.True(IsShown<PassSelectPanel>());
        Transform content = panel.transform.Find("PassScrollView/Content");
        Assert.False(content.Find("LevelItem01/Lock").gameObject.activeSelf);
        Assert.True(content.Find("LevelItem02/Lock").gameObject.activeSelf);
        Assert.True(content.Find("LevelBossItem05").gameObject.activeSelf);
        Assert.True(content.Find("GiftPoint1/Cont").gameObject.activeSelf);
        Assert.False(content.Find("GiftPoint2/Cont").gameObject.activeSelf);
        Assert.True(content.Find("CurLvPoint").gameObject.activeSelf);
        // The scroll starts at 160/2300, about 0.0696, compared to four decimal places.
        Assert.Equal(160f / 2300f, panel.transform.Find("PassScrollView").GetComponent<UGUI.BetterScroll>().horizontalNormalizedPosition, 4);

        Engine.Click(content.Find("GiftPoint1/Cont/GiftIcon").gameObject);
        // The first gift pays 20 of prop 10042 (100 to 120); once the reward panel is confirmed,
        // the gift hides and FreePackagePanel opens.
        Assert.Equal(120, Player.GetProp(10042));
        Click("GetPropPanel/ConfirmBtn");
        Assert.False(content.Find("GiftPoint1/Cont").gameObject.activeSelf);
        Assert.True(IsShown<FreePackagePanel>());

        Engine.Click(content.Find("LevelItem01").gameObject);
        // Entering level 1 leaves 25 energy and switches to GSGame.
        Assert.Equal(25, Player.Energy);
        Assert.IsType<GSGame>(GameStateManager.Instance.pCurrentGS);
    }

    [Fact]
    public void SettingsTogglesApplyOnClose()
    {
        Platform.PlatformSdk.Switches["AboutInfoShow"] = 1;
        SettingPanel panel = Show<SettingPanel>();
        // Music starts on and toggle 3 off; pressing toggle 3 makes game control check 2 true at
        // once, while the music change takes effect only when the panel closes.
        Assert.True(Find("SettingPanel/ToggleItem1/Dot").activeSelf);
        Assert.False(Find("SettingPanel/ToggleItem3/Dot").activeSelf);
        Click("SettingPanel/ToggleItem3");
        Assert.True(Player.GameCtlStateCheck(2));
        Click("SettingPanel/Close");
        Assert.True(AudioManager.Instance.IsAudioPlaying("zutiqu"));

        Show<SettingPanel>();
        Click("SettingPanel/ToggleItem1");
        Click("SettingPanel/Close");
        // Turning music off and closing stops the zutiqu track and clears IsMusicOpen.
        Assert.False(Player.IsMusicOpen);
        Assert.False(AudioManager.Instance.IsAudioPlaying("zutiqu"));

        Show<SettingPanel>();
        Click("SettingPanel/AboutBtn");
        Assert.True(IsShown<AboutUSPanel>());
    }

    [Fact]
    public void QuitSavesWhatPanelsChangedInPlace()
    {
        Player.IsThirdPassFirstWin = true;
        Show<RushModPanel>();
        Show<SettingPanel>();
        Click("SettingPanel/ToggleItem2");
        Click("SettingPanel/Close");
        // Escape quits and saves; the reboot then reads back the sound toggle, GameCtlState 1, and
        // the gift flag that showing the lobby cleared.
        Key(KeyCode.Escape);
        Boot();
        Assert.Equal(1, Player.GameCtlState);
        Assert.False(Player.IsSoundOpen);
        Assert.False(Player.IsThirdPassFirstWin);
    }
}
