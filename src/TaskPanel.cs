/*
 * Shows the task screen with three tabs (daily, growth and achievement tasks), each rebuilt as a
 * list of UITaskDot rows from the mission config tables and the player's TaskState and TaskCount
 * values. Showing the panel refreshes the daily selection, opens the daily tab and subscribes to
 * prop notifications. Hiding removes that subscription and drops the rows. Every tab switch, from
 * a tab button or from SetStateData, runs the same sequence: rebuild that tab's rows, record the
 * selected tab in a bit field, update the tab visuals, then recompute each tab button's dot from
 * TaskState value 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EnumDataDef;
using UnityEngine.UI;

public class TaskPanel : UIBoxBase, IProp
{
    // 任务界面Tab控件
    private Int32 TabOnlyOneCanUse;
    /// <summary>
    /// Tab buttons in tab-id order (0 daily, 1 growth, 2 achievement). That index is the one
    /// TabOnlyUse, TabRefresh and TabHandleTip rely on.
    /// </summary>
    private List<UIButtonDot2> TabHandleBtn = new List<UIButtonDot2>();
    /// <summary>
    /// Content root of each tab, in the same order. TabRefresh activates only the root of the
    /// selected tab.
    /// </summary>
    private List<Transform> TabHandleImgContext = new List<Transform>();
    /// <summary>
    /// Per-tab object that each new row is added from by AddElement. Rows are named after it plus
    /// their row index.
    /// </summary>
    private List<Transform> TabOneChildList = new List<Transform>();

    /// <summary>
    /// Rows currently built for each tab. They are cleared on hide, so the next RemoveRows call has
    /// nothing from an earlier showing to destroy.
    /// </summary>
    private List<UITaskDot> Tab1DailyContext = new List<UITaskDot>();
    private List<UITaskDot> Tab2GrowContext = new List<UITaskDot>();
    private List<UITaskDot> Tab3AchieveContext = new List<UITaskDot>();
   
    protected override void OnCreate()
    {
        base.OnCreate();
        this.GetElement<UIButton>("BackBtn").OnBindEventClick(ButtonClick);
        TabHandleBtn.Add(this.GetElement<UIButtonDot2>("Tab/TabHead1_DailyTasks"));
        TabHandleBtn.Add(this.GetElement<UIButtonDot2>("Tab/TabHead2_GrowTacks"));
        TabHandleBtn.Add(this.GetElement<UIButtonDot2>("Tab/TabHead3_AchieveTacks"));
        foreach (UIButtonDot2 dot in TabHandleBtn)
            dot.OnBindEventClick(ButtonClick);
        TabHandleImgContext.Add(transform.Find("Tab/TabChild1_DailyTasks"));
        TabHandleImgContext.Add(transform.Find("Tab/TabChild2_GrowTacks"));
        TabHandleImgContext.Add(transform.Find("Tab/TabChild3_AchieveTacks"));

        TabOneChildList.Add(transform.Find("Tab/TabChild1_DailyTasks/Viewport/Content/Child1Info"));
        TabOneChildList.Add(transform.Find("Tab/TabChild2_GrowTacks/Viewport/Content/Child2Info"));
        TabOneChildList.Add(transform.Find("Tab/TabChild3_AchieveTacks/Viewport/Content/Child3Info"));
    }

    protected override void OnShow()
    {
        base.OnShow();
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false);
        ShowPanel<CommonPanel>();
        RandomLogic randomlogic = new RandomLogic();
        // DailyNum holds the player's current daily mission selection. It is drawn afresh only
        // when RandomArrayEffect rejects the stored one.
        if (!randomlogic.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum))
            DataCenter.Instance.PlayerData.DailyNum = randomlogic.RandomArray(RandomLogic.DailyMin, RandomLogic.DailyMax, RandomLogic.DailyCount);
        TaskLogic tasklogic = new TaskLogic();
        // Saving runs before the daily tab is built, so the first rows read the task data as this
        // call leaves it.
        tasklogic.TaskPanelSave();
        DailyTaskTabCall();
        // Registration comes last, so PropDetailInfo can only fire once the tab lists exist.
        // OnHide unregisters.
        PropManager.Instance.RegisterNotify(this);
    }
    /// <summary>
    /// Recomputes the three tab dots from scratch: all hidden, then each switched on if a mission
    /// of that tab has TaskState 1.
    /// </summary>
    public void TabHandleTip()
    {
        foreach (UIButtonDot2 btn in TabHandleBtn)
            btn.ShowAndHide(false);

        // Checks every daily mission in the config, not only those in today's DailyNum selection.
        foreach (var data in ConfigDataT<DayMissionData>.dataMap)
        {
            if (DataCenter.Instance.PlayerData.TaskState[data.Key] == 1)
            {
                TabHandleBtn[0].ShowAndHide(true);
                break;
            }
        }

        foreach (var data in ConfigDataT<GrowMissionData>.dataMap)
        {
            if (DataCenter.Instance.PlayerData.TaskState[data.Key] == 1)
            {
                TabHandleBtn[1].ShowAndHide(true);
                break;
            }
        }
        // The achievement dot is judged from the rows actually listed (unclaimed missions whose
        // predecessor is claimed), so the rows are built first when the list is empty, even if
        // another tab is selected.
        if (Tab3AchieveContext.Count == 0 && Tab3AchieveContext != null)
            AchieveContext_Init();
        foreach (var data in Tab3AchieveContext)
        {
            if (DataCenter.Instance.PlayerData.TaskState[data.index] == 1)
            {
                TabHandleBtn[2].ShowAndHide(true);
                break;
            }
        }
    }
    protected override void OnHide()
    {
        HidePanel<CommonPanel>();
        RemoveDynamicElements();
        if (Tab1DailyContext != null)
            Tab1DailyContext.Clear();
        if (Tab2GrowContext != null)
            Tab2GrowContext.Clear();
        if (Tab3AchieveContext != null)
            Tab3AchieveContext.Clear();
        PropManager.Instance.UnRegisterNotify(this);
    }
    /// <summary>
    /// Handles the back button and all three tab buttons. Anything that is not BackBtn is
    /// dispatched by name in TabControl_Part.
    /// </summary>
    private void ButtonClick(UnityEngine.GameObject go)
    {
        if (go.name.Equals("BackBtn"))
        {
            Hide();
            ShowPanel<RushModPanel>();
        }
        else
            TabControl_Part(go);
    }
    private void DailyContext_Init()
    {
        // Old rows are destroyed before the list is cleared. Otherwise their objects would stay
        // under the content root.
        RemoveRows(Tab1DailyContext);
        if (Tab1DailyContext != null)
            Tab1DailyContext.Clear();
        // i counts rows actually added, not config entries, so skipped missions leave no gaps.
        // Example: keys 101, 102 and 103 with 102 claimed give Child1Info0 for 101 and Child1Info1
        // for 103.
        int i = 0;
        RandomLogic randomlogic = new RandomLogic();
        foreach (var data in ConfigDataT<DayMissionData>.dataMap)
        {
            if (randomlogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, data.Key) == false)
                continue;
            if (DataCenter.Instance.PlayerData.TaskState[data.Key] == 2)//领取过了
                continue;
            Tab1DailyContext.Add(AddElement<UITaskDot>(TabOneChildList[0].gameObject, "Child1Info" + i));
            Tab1DailyContext[i].gameObject.SetActive(true);
            // Only the first reward entry is shown. With an empty reward collection the default
            // pair stays, and the row shows prop "0" with count "0".
            KeyValuePair<int, int> reward = new KeyValuePair<int, int>();

            foreach (var entry in ConfigDataT<DayMissionData>.dataMap[data.Key].reward)
            {
                reward = entry;
                break;
            }
            TaskDotStruct structs = new TaskDotStruct();
            structs.Path = "Image/TaskPanel/";
            structs.TaskIcon = ConfigDataT<DayMissionData>.dataMap[data.Key].missionIcon;
            structs.TaskTip = ConfigDataT<DayMissionData>.dataMap[data.Key].missionContent;
 
            structs.GetProp = reward.Key.ToString();
            structs.GetPropCount = reward.Value.ToString();
            structs.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[data.Key];
            structs.ProcessMax = ConfigDataT<DayMissionData>.dataMap[data.Key].parameter;
            // The raw TaskState number becomes the row's button state directly, so BtnState values
            // must match the stored states.
            structs.ButtonState = (BtnState)DataCenter.Instance.PlayerData.TaskState[data.Key];
            structs.Index = data.Key;
            Tab1DailyContext[i].Refresh(structs);
            i++;
        }
    }
    private void GrowContext_Init()
    {
        TaskLogic taskLogic = new TaskLogic();
        // Task logic is run before rows are read, so TaskCount and TaskState reflect it. Unlike
        // the daily and achievement tabs, claimed growth missions are not skipped here.
        taskLogic.TaskLogic_GrowUPTask_Init();
        RemoveRows(Tab2GrowContext);
        if (Tab2GrowContext != null)
            Tab2GrowContext.Clear();
        int i = 0;
        foreach (var data in ConfigDataT<GrowMissionData>.dataMap)
        {
            Tab2GrowContext.Add(AddElement<UITaskDot>(TabOneChildList[1].gameObject, "Child2Info" + i));
            Tab2GrowContext[i].gameObject.SetActive(true);
            KeyValuePair<int, int> reward = new KeyValuePair<int, int>();
            foreach (var entry in ConfigDataT<GrowMissionData>.dataMap[data.Key].reward)
            {
                reward = entry;
                break;
            }
            TaskDotStruct structs = new TaskDotStruct();
            structs.Path = "Image/TaskPanel/";
            structs.TaskIcon = ConfigDataT<GrowMissionData>.dataMap[data.Key].missionIcon;
            structs.TaskTip = ConfigDataT<GrowMissionData>.dataMap[data.Key].missionContent;
            structs.GetProp = reward.Key.ToString();
            structs.GetPropCount = reward.Value.ToString();
            structs.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[data.Key];
            structs.ProcessMax = ConfigDataT<GrowMissionData>.dataMap[data.Key].parameter;
            structs.ButtonState = (BtnState)DataCenter.Instance.PlayerData.TaskState[data.Key];
            structs.Index = data.Key;
            Tab2GrowContext[i].Refresh(structs);
            i++;
        }
    }
    /// <summary>
    /// Achievements form chains through forntId. An entry with forntId 0 is listed until claimed.
    /// Any other entry is listed only once the mission forntId points to has state 2. Example: A
    /// (forntId 0) and B (forntId = A's key) show only A until A is claimed, then only B.
    /// </summary>
    private void AchieveContext_Init()
    {
        TaskLogic tasklogic = new TaskLogic();
        tasklogic.TaskLogic_AchievementTask_Init();
        RemoveRows(Tab3AchieveContext);
        if (Tab3AchieveContext != null)
            Tab3AchieveContext.Clear();
        int i = 0;
        foreach (var entry in ConfigDataT<RecordMissionData>.dataMap)
        {
            if (DataCenter.Instance.PlayerData.TaskState[entry.Key] == 2)//领取过了
                continue;
            if (ConfigDataT<RecordMissionData>.dataMap[entry.Key].forntId == 0)
            {
                if (DataCenter.Instance.PlayerData.TaskState[entry.Key] != 2)
                {
                    AchieveContext_Funtion(i, entry.Key);
                    i++;
                }
            }
            else if (DataCenter.Instance.PlayerData.TaskState[ConfigDataT<RecordMissionData>.dataMap[entry.Key].forntId] == 2
                && DataCenter.Instance.PlayerData.TaskState[entry.Key] != 2)
            {
                AchieveContext_Funtion(i, entry.Key);
                i++;
            }
        }
    }

    /// <summary>
    /// A tab is rebuilt from scratch, so the rows of its earlier build go first.
    /// </summary>
    private static void RemoveRows(List<UITaskDot> rows)
    {
        foreach (UITaskDot row in rows)
            Destroy(row.gameObject);
    }

    /// <summary>
    /// rowIndex must equal the current Count of Tab3AchieveContext, because the row is added and
    /// then read back at that index.
    /// </summary>
    public void AchieveContext_Funtion(int rowIndex, int missionKey)
    {
        Tab3AchieveContext.Add(AddElement<UITaskDot>(TabOneChildList[2].gameObject, "Child3Info" + rowIndex));
        Tab3AchieveContext[rowIndex].gameObject.SetActive(true);
        KeyValuePair<int, int> reward = new KeyValuePair<int, int>();
        foreach (var entry in ConfigDataT<RecordMissionData>.dataMap[missionKey].reward)
        {
            reward = entry;
            break;
        }
        TaskDotStruct structs = new TaskDotStruct();
        structs.Path = "Image/TaskPanel/";
        structs.TaskIcon = ConfigDataT<RecordMissionData>.dataMap[missionKey].missionIcon;
        structs.TaskTip = ConfigDataT<RecordMissionData>.dataMap[missionKey].missionContent;
        structs.GetProp = reward.Key.ToString();
        structs.GetPropCount = reward.Value.ToString();
        structs.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[missionKey];
        structs.ProcessMax = ConfigDataT<RecordMissionData>.dataMap[missionKey].parameter;
        structs.ButtonState = (BtnState)DataCenter.Instance.PlayerData.TaskState[missionKey];
        structs.Index = missionKey;
        Tab3AchieveContext[rowIndex].Refresh(structs);
    }
    /// <summary>
    /// Clears the tab bits, then sets the one for id. Example: value 2 (tab 1) and TabOnlyUse(2)
    /// gives 0, then 4.
    /// </summary>
    public void TabOnlyUse(int id)
    {
        TabOnlyClean();
        TabOnlyOneCanUse = TabOnlyOneCanUse | (1 << id);
    }
    public bool TabOnlyCheck(int id)
    {
        // True only for the bit of id. Valid ids are 0–2, matching the button and content lists.
        return (TabOnlyOneCanUse & (1 << id)) > 0;
    }
    public void TabOnlyClean()
    {
        // (1 << 3) - 1 is 7, so this clears bits 0–2 and keeps any higher bits.
        TabOnlyOneCanUse = TabOnlyOneCanUse & ~((1 << 3) - 1);
    }
    /// <summary>
    /// Shows the selected tab's content and gives its button the "Click" sprite. The other two get
    /// their "UnClick" sprites.
    /// </summary>
    void TabRefresh()
    {
        TabHandleImgContext[0].gameObject.SetActive(TabOnlyCheck(0));
        TabHandleImgContext[1].gameObject.SetActive(TabOnlyCheck(1));
        TabHandleImgContext[2].gameObject.SetActive(TabOnlyCheck(2));

        TabHandleBtn[0].SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TaskPanel/" + (TabOnlyCheck(0) ? "DailyTasksClick" : "DailyTasksUnClick")));
        TabHandleBtn[1].SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TaskPanel/" + (TabOnlyCheck(1) ? "GrowthTaskClick" : "GrowthTaskUnClick")));
        TabHandleBtn[2].SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/TaskPanel/" + (TabOnlyCheck(2) ? "AchievementTaskClick" : "AchievementTaskUnClick")));
    }
    /// <summary>
    /// Lets another panel pick the tab. Data is converted with Convert.ToInt32, so null gives 0
    /// (daily), values other than 0–2 change nothing, and non-numeric data throws.
    /// </summary>
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        int i = Convert.ToInt32(data);
        if (i == 0)
            DailyTaskTabCall();
        else if (i == 1)
            GrowTacksTabCall();
        else if (i == 2)
            AchieveTacksTabCall();
    }
    /// <summary>
    /// Rows are built before the bit is set and before TabHandleTip runs. For the achievement tab
    /// this means the tip check finds the rows already present instead of building them again.
    /// </summary>
    public void DailyTaskTabCall()
    {
        DailyContext_Init();
        TabOnlyUse(0);
        TabRefresh();
        TabHandleTip();
    }
    public void GrowTacksTabCall()
    {
        GrowContext_Init();
        TabOnlyUse(1);
        TabRefresh();
        TabHandleTip();
    }
    public void AchieveTacksTabCall()
    {
        AchieveContext_Init();
        TabOnlyUse(2);
        TabRefresh();
        TabHandleTip();
    }
    private void TabControl_Part(UnityEngine.GameObject go)
    {
        if (go.name.Equals("TabHead1_DailyTasks"))
            DailyTaskTabCall();
        else if (go.name.Equals("TabHead2_GrowTacks"))
            GrowTacksTabCall();
        else if (go.name.Equals("TabHead3_AchieveTacks"))
            AchieveTacksTabCall();
    }

    /// <summary>
    /// Notification from PropManager while the panel is shown. Only ID 3110 with SubMode TaskInfo
    /// triggers a recount of the tab dots. Rows are not rebuilt.
    /// </summary>
    public void PropDetailInfo(PropTotalInfo val)
    {
        if (val.ID == 3110 && val.SubMode == GameOtherInfo.TaskInfo)
            TabHandleTip();
    }
}
