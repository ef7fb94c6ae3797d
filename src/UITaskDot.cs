/*
 * Displays one task row and handles its action button. TaskDotStruct carries the row's data, and
 * Refresh copies it into the icon, tip, reward, progress text and slider, and the button sprite.
 * ButtonClick branches on the stored button state: "go finish" hands off to TaskLogic, and "can
 * get" claims the reward, shows GetPropPanel and marks the row claimed. If the claimed mission
 * names a follow-up, ButtonClick builds a new struct from RecordMissionData and player data and
 * calls Refresh, so the same row then shows the next mission. InitAnimate adds a press-scale tween
 * on the button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UGUI;

/// <summary>
/// GetProp and GetPropCount are strings. GetProp is used both as a sprite name and, in ButtonClick,
/// as a number parsed with int.Parse, so both must hold integers for a claim.
/// </summary>
public class TaskDotStruct : AbstractStruct
{
    public string Path;
    public string TaskIcon;
    public string TaskTip;
    public string GetProp;
    public string GetPropCount;
    public int ProcessCur;
    public int ProcessMax;
    public BtnState ButtonState;
    public int Index;
}

public class UITaskDot : UIElement
{
    private Transform AchieveImg;
    private Transform AchieveTxt;
    private Transform ProcessSlider;
    private Transform ProcessTxt;
    private Transform ObtainImg;
    private Transform ObtainTxt;
    private Transform GetBtn;
    /// <summary>
    /// Kept so ButtonClick can build the reward and look up the follow-up mission for the row that
    /// was last shown.
    /// </summary>
    private TaskDotStruct Taskstruct;
    public int ProcessCur;
    public int ProcessMax;
    public int index;
    public BtnState ButtonState;

    private bool Animateinited;
    private UITweenScale tweenScale;
    /// <summary>
    /// Pressing shrinks the button to 90% and releasing returns it to full size.
    /// </summary>
    private Vector3 fromSize = new Vector3(0.9f, 0.9f, 0.9f);
    private Vector3 toSize = new Vector3(1f, 1f, 1f);
    protected override void OnCreate()
    {
        base.OnCreate();
        AchieveImg = transform.Find("AchieveImg");
        AchieveTxt = transform.Find("AchieveTxt");
        ProcessSlider = transform.Find("ProcessSlider");
        ProcessTxt = transform.Find("ProcessTxt");
        ObtainImg = transform.Find("ObtainImg");
        ObtainTxt = transform.Find("ObtainTxt");
        GetBtn = transform.Find("GetBtn");
        EventTriggerListener.Get(GetBtn.gameObject).onClick=ButtonClick;
        InitAnimate();
    }
    public void Refresh(TaskDotStruct taskDotStruct)
    {
        Taskstruct = taskDotStruct;
        AchieveImg.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(taskDotStruct.Path + taskDotStruct.TaskIcon);
        AchieveTxt.GetComponent<Text>().text = taskDotStruct.TaskTip;
        ObtainImg.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(taskDotStruct.Path + taskDotStruct.GetProp);
        ObtainTxt.GetComponent<Text>().text = "x" + taskDotStruct.GetPropCount;
        ProcessMax = taskDotStruct.ProcessMax;
        // Progress is capped at the maximum: current 12 of max 10 is shown as 10.
        ProcessCur = taskDotStruct.ProcessMax >= taskDotStruct.ProcessCur ? taskDotStruct.ProcessCur : taskDotStruct.ProcessMax;
        // A maximum of 0 means the task has no counter, so the text is hidden and the slider keeps
        // its previous value.
        if (taskDotStruct.ProcessMax == 0)
        {
            ProcessTxt.gameObject.SetActive(false);
        }
        else
        {
            ProcessTxt.gameObject.SetActive(true);
            ProcessTxt.GetComponent<Text>().text = ProcessCur.ToString() + "/" + ProcessMax.ToString();
            // The slider fill is current over maximum, so 3 of 10 gives 0.3.
            ProcessSlider.GetComponent<Slider>().value = (float)ProcessCur / (float)ProcessMax;
        }
        // A task without a counter is claimable unless already claimed. This writes into the
        // caller's struct object, not a copy.
        if (taskDotStruct.ProcessMax == 0 && taskDotStruct.ButtonState != BtnState.BtnHadGet)
            taskDotStruct.ButtonState = BtnState.BtnCanGet;
        string path = string.Empty;
        ButtonState = taskDotStruct.ButtonState;
        if (taskDotStruct.ButtonState == BtnState.BtnGoFinish)
        {
            path = "Image/TaskPanel/BtnGoFinish";
        }
        else if (taskDotStruct.ButtonState == BtnState.BtnCanGet)
        {
            path = "Image/TaskPanel/BtnCanGet";
        }
        else if (taskDotStruct.ButtonState == BtnState.BtnHadGet)
        {
            path = "Image/TaskPanel/BtnHadGet";
        }
        GetBtn.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(path);
        index = taskDotStruct.Index;
    }

    public void ButtonClick(GameObject go)
    {
        // The name check limits the action to the GetBtn object this handler was registered on.
        if (go.name.Equals("GetBtn"))
        {
            if (ButtonState == BtnState.BtnGoFinish)
            {
                TaskLogic taskLogic = new TaskLogic();
                taskLogic.TaskLogicIndexGoTo(index);
            }
            else if (ButtonState == BtnState.BtnHadGet)
            {
                return;
            }
            else if (ButtonState == BtnState.BtnCanGet)
            {
                TaskLogic taskLogic = new TaskLogic();
                taskLogic.TaskLogicCanGetProp(index);
                // The state and sprite change at once, so a second click falls into the "had get"
                // branch and does nothing.
                ButtonState = BtnState.BtnHadGet;
                GetBtn.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/TaskPanel/BtnHadGet");
                Dictionary<int, int> reward = new Dictionary<int, int>();
                // The dictionary holds a single entry, the claimed prop id with its count.
                reward.Add(int.Parse(Taskstruct.GetProp), int.Parse(Taskstruct.GetPropCount));
                GetPropContextInfo info = new GetPropContextInfo(reward, "Image/DailyPanel/", "TitleCongratulationsGet");
                ShowPanel<GetPropPanel>(info);

                // A backId of 0 means there is no follow-up mission. ContainsKey guards the index
                // lookup on the same line.
                if (ConfigDataT<RecordMissionData>.dataMap.ContainsKey(Taskstruct.Index)
                    && ConfigDataT<RecordMissionData>.dataMap[Taskstruct.Index].backId != 0)
                { 
                    int BackId = ConfigDataT<RecordMissionData>.dataMap[Taskstruct.Index].backId;
                    // Only the first reward of the follow-up is taken. If its reward map is empty,
                    // the pair stays (0, 0).
                    var pair = new KeyValuePair<int, int>();
                    foreach (KeyValuePair<int, int> child in ConfigDataT<RecordMissionData>.dataMap[BackId].reward)
                    {
                        pair = child;
                        break;
                    }
                    TaskDotStruct taskDotStruct = new TaskDotStruct();
                    taskDotStruct.Path = "Image/TaskPanel/";
                    taskDotStruct.TaskIcon = ConfigDataT<RecordMissionData>.dataMap[BackId].missionIcon;
                    taskDotStruct.TaskTip = ConfigDataT<RecordMissionData>.dataMap[BackId].missionContent;
                    taskDotStruct.GetProp = pair.Key.ToString();
                    taskDotStruct.GetPropCount = pair.Value.ToString();
                    // Progress and state come from the player's data indexed by the follow-up id,
                    // and the stored state is cast straight to BtnState.
                    taskDotStruct.ProcessCur = DataCenter.Instance.PlayerData.TaskCount[BackId];
                    taskDotStruct.ProcessMax = ConfigDataT<RecordMissionData>.dataMap[BackId].parameter;
                    taskDotStruct.ButtonState = (BtnState)DataCenter.Instance.PlayerData.TaskState[BackId];
                    taskDotStruct.Index = BackId;
                    // Refresh replaces Taskstruct, index and ButtonState, so the next click acts
                    // on the follow-up mission.
                    Refresh(taskDotStruct);
                }
            }
        }
    }
    private void InitAnimate()
    {
        // The guard keeps a repeated call from adding the listener handlers a second time.
        if (Animateinited)
            return;
        tweenScale = GetBtn.GetComponent<UITweenScale>();
        tweenScale.from = fromSize;
        tweenScale.to = toSize;
        // A 0.1 second tween that ignores time scale, so it still plays while the game is paused.
        tweenScale.duration = 0.1F;
        tweenScale.ignoreTimeScale = true;
        tweenScale.withoutCurve = true;
        tweenScale.method = UITweenerBase.Method.BackIn;
        EventTriggerListener.Get(GetBtn.gameObject).onExit = OnExit;
        // Pressing plays the tween in reverse, toward 0.9. Releasing or leaving the button plays
        // it forward, back to full size.
        EventTriggerListener.Get(GetBtn.gameObject).onDown =OnButtonDown;
        EventTriggerListener.Get(GetBtn.gameObject).onUp = OnButtonUp;
        Animateinited = true;
    }

    private void OnExit(GameObject go)
    {
        tweenScale.PlayForward();
    }
    private void OnButtonUp(GameObject go)
    {
        tweenScale.PlayForward();
    }
    private void OnButtonDown(GameObject go)
    {
        tweenScale.PlayReverse();
    }
}
