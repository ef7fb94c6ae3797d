/*
 * Drives the role-selection screen: it pages through the role IDs and renders the shown role with
 * the current pet and that role's changer model. It also lets the player select, buy or upgrade a
 * role, or jump to other panels. OnCreate collects the role keys and binds the buttons to
 * ButtonClick, which dispatches on the clicked GameObject's name. OnShow sets OnshowRoleID to the
 * current role, may start a guide, then builds the dot row and render unit, and OnHide releases
 * them again. Paging, selecting and buying each end with UIImageDotListRefresh, and paging also
 * calls RoleRefresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RushModPanel : UIBoxBase, IProp
{
    /// <summary>
    /// Renders the idle models into rawImage; it is created in RoleDisplayInit on each show and
    /// released in RoleDisplayRelease on hide.
    /// </summary>
    private RenderIdleUnit IdlesUnit;

    private Animator charaAni;
    private Animator changerAni;
    private Animator petAni;

    /// <summary>
    /// Seconds between automatic role advances; the 3 is only a default, replaced in OnCreate from
    /// the global config.
    /// </summary>
    private float ChangeRoleTime = 3f;

    private GameObject roleDlg;
    /// <summary>
    /// One dot per RoleStateDic entry, in the dictionary's enumeration order; filled on show and
    /// cleared on hide.
    /// </summary>
    private List<UIImageDot> roleList = new List<UIImageDot>();
    private UIImage usingImg;

    private UIButtonDot UPRoleBtn;
    private UIImage UPRoleImg;

    /// <summary>
    /// Role IDs from RoleStateDic sorted ascending; paging steps through this order, which can
    /// differ from the dot order.
    /// </summary>
    private List<int> RoleIdList;

    /// <summary>
    /// ID of the role on display, which can differ from curRoleID until the player chooses Use.
    /// </summary>
    private int OnshowRoleID;

    private RawImage rawImage;
    private RawImage ShadowRawImg;
    private UIButton BeginBtn;

    private UIButton RightBtn;
    private UIButton LeftBtn;

    private UIButton PetBtn;

    /// <summary>
    /// Cost prop ID of the last role offered for sale; NoEnough2Pay reads this field, so
    /// OnClickBuyRole must have set it first.
    /// </summary>
    private int costTypeID;

    private bool isAutoChanging;
    /// <summary>
    /// Index in RoleIdList of the role shown just before the latest automatic advance; reset to 0
    /// on each show.
    /// </summary>
    private int GameRoleCurNum = 1;



    protected override void OnCreate()
    {
        base.OnCreate();
        RoleIdList = new List<int>();
        rawImage = transform.Find("RoleChoose/RoleRawImg").GetComponent<RawImage>();
        ShadowRawImg = transform.Find("RoleChoose/ShadowRawImg").GetComponent<RawImage>();
        BeginBtn = GetElement<UIButton>("BeginBtn");
        BeginBtn.OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BarInfo/BackBtn").OnBindEventClick(ButtonClick);
        PetBtn = GetElement<UIButton>("ListInfo/PetBtn");
        PetBtn.OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/RoleBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/AchieveBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/DutyBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/ShopBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/ActivtyBtn").OnBindEventClick(ButtonClick);
        LeftBtn = GetElement<UIButton>("RoleChoose/LeftBtn");
        RightBtn = GetElement<UIButton>("RoleChoose/RightBtn");
        LeftBtn.OnBindEventClick(ButtonClick);
        RightBtn.OnBindEventClick(ButtonClick);
        UPRoleBtn = GetElement<UIButtonDot>("RoleChoose/UpRolebtn");
        UPRoleBtn.OnBindEventClick(ButtonClick);
        UPRoleImg = GetElement<UIImage>("RoleChoose/UpRolebtn/Img");
        usingImg = GetElement<UIImage>("RoleChoose/useImg");
        roleDlg = transform.Find("RoleChoose/RoleList/Dlg0").gameObject;

        ChangeRoleTime = SingletonNoMono<GameGlobalData>.Instance.roleSelectChangeTimeUI;

        foreach (KeyValuePair<int, int> kv in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            RoleIdList.Add(kv.Key);
        }
        // Sorting makes paging follow ascending ID: keys 3001, 1001, 2001 page as 1001, 2001,
        // 3001.
        RoleIdList.Sort();
    }


    protected override void OnShow()
    {
        base.OnShow();
        // Set before CheckGuideStep, which derives the guide's direction and distance from this
        // ID.
        OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        CheckGuideStep();

        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, false, EnumDataDef.AudioType.Sound);
        AudioManager.Instance.PlayAudio("UI_main", DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.BgMusic);

		RandomLogic mRandomLogic= new RandomLogic();
		// The stored daily numbers are regenerated from the RandomLogic bounds whenever
		// RandomArrayEffect rejects them.
		if (!mRandomLogic.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum))
		{
			DataCenter.Instance.PlayerData.DailyNum = mRandomLogic.RandomArray(RandomLogic.DailyMin, RandomLogic.DailyMax, RandomLogic.DailyCount);
		}

        ShowPanel<CommonPanel>();

        RoleDisplayInit();

        MonoSingleton<PropManager>.Instance.RegisterNotify(this);

        // The flag is cleared after granting, so the gift is handed out once per win rather than
        // on every show.
        if (DataCenter.Instance.PlayerData.IsThirdPassFirstWin)
        {
            MonoSingleton<GiftManager>.Instance.GetThirdPassFirstWinGift();
            DataCenter.Instance.PlayerData.IsThirdPassFirstWin = false;
        }
    }


    private void CheckGuideStep()
    {
        PlayerData d = DataCenter.Instance.PlayerData;
        // Guide checks run in order: step 11 while it is unfinished and group 2 is set, then group
        // 3 or group 4 progress decides.
        if (!d.FinishedGuides.Contains(11) && d.GuideGroup[2] != 0)
        {
            GuidStep11StartCharacter mStep11 = new GuidStep11StartCharacter(UPRoleBtn);
            GuideManager.Instance.StartGuide(mStep11);
        }
        else if (d.GuideGroup[3] != 0 && d.GuideGroup[4] == 0)
        {
            if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(3101))
            {
                // The thousands digit minus 3 sets direction and distance: ID 5101 gives 2, so
                // LeftBtn with 2; ID 1101 gives -2, so RightBtn with 2; a 3xxx ID gives 0 and
                // RightBtn.
                int i = OnshowRoleID / 1000 - 3;
                GuidStep14StartCharacter mStep;
                if (i > 0)
                {
                    mStep = new GuidStep14StartCharacter(LeftBtn, UPRoleBtn, BeginBtn, Mathf.Abs(i));
                }
                else
                {
                    mStep = new GuidStep14StartCharacter(RightBtn, UPRoleBtn, BeginBtn, Mathf.Abs(i));
                }
                GuideManager.Instance.StartGuide(mStep);
            }
            else
            {
                // With role 3101 already unlocked the guide is skipped: the flag is saved back and
                // the game moves straight to the select state.
                d.SuperQiangBought = 1;
                DataCenter.Instance.PlayerData = d;
                GameStateManager.Instance.ChangeGS<GSSelect>();
            }
        }
        else if (d.GuideGroup[4] != 0 && d.GuideGroup[5] == 0)
        {
            GuidStep18StartPet mStep18 = new GuidStep18StartPet(PetBtn);
            GuideManager.Instance.StartGuide(mStep18);
        }
    }




    private void RoleDisplayInit()
    {
        GameRoleCurNum = 0;
        // UIImageDotListRefresh indexes roleList by dictionary position, so one dot must exist per
        // RoleStateDic entry.
        for (int a = 0; a < DataCenter.Instance.RoleDataHandle.RoleStateDic.Count; a++)
        {
            roleList.Add(this.AddElement<UIImageDot>(roleDlg, string.Format("Dlg{0}", a)));
        }
        UIImageDotListRefresh();

        IdlesUnit = new RenderIdleUnit(rawImage);
        // The shadow image shows the texture produced by the render unit.
        ShadowRawImg.texture = IdlesUnit.pTexture;

        RoleRefresh();
    }


    /// <summary>
    /// Auto-advances to the right every ChangeRoleTime seconds, stopping once GameRoleCurNum
    /// reaches the last index or when a manual click clears isAutoChanging.
    /// </summary>
    IEnumerator ChangeRole()
    {
        isAutoChanging = true;
        yield return new WaitForSeconds(ChangeRoleTime);
        // The loop ends at the next wait once a manual page click clears isAutoChanging or the
        // last index is reached.
        while (isAutoChanging)
        {

            OnSelectRoleClick_Right();
            if (GameRoleCurNum == (DataCenter.Instance.RoleDataHandle.RoleStateDic.Count - 1))
            {
                isAutoChanging = false;
            }
            yield return new WaitForSeconds(ChangeRoleTime);
        }
    }



    public void UIImageDotListRefresh()
    {
        // Dots follow the dictionary's enumeration order; only the one whose key equals
        // OnshowRoleID is lit.
        int dotIndex = 0;
        foreach (KeyValuePair<int, int> kv in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            if(kv.Key == OnshowRoleID)
            {
                roleList[dotIndex].ShowAndHide(true);
            }
            else
            {
                roleList[dotIndex].ShowAndHide(false);
            }
            dotIndex++;
        }


        // The button mode comes from role state: the current role offers Stronger, other unlocked
        // roles offer Using, locked roles offer Get.
        if (OnshowRoleID == DataCenter.Instance.RoleDataHandle.curRoleID)//当前选择的角色
        {
            usingImg.gameObject.SetActive(true);
            UPRoleBtn.Refresh("Image/RushModPanel/Strong", UIButtonDotMode.Stronger);
        }
        else if(DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID))//只解锁了的角色
        {
            usingImg.gameObject.SetActive(false);
            UPRoleBtn.Refresh("Image/RushModPanel/Use", UIButtonDotMode.Using);
        }
        else//未解锁
        {
            usingImg.gameObject.SetActive(false);
            UPRoleBtn.Refresh("Image/RushModPanel/Get", UIButtonDotMode.Get);
        }


        UPRoleBtn.gameObject.SetActive(true);
        // For the current role at maximum level there is nothing to upgrade; usingImg was just
        // activated for the current role, so the button ends up hidden.
        if (OnshowRoleID == DataCenter.Instance.RoleDataHandle.curRoleID && DataCenter.Instance.RoleDataHandle.CheckIsLevelMax(OnshowRoleID))
        {//当前为已选择且到达等级上限
            UPRoleBtn.Refresh("Image/RushModPanel/Use", UIButtonDotMode.Using);
            if (usingImg.gameObject.activeSelf)
            {//同时为已选择
                UPRoleBtn.gameObject.SetActive(false);
            }
        }
    }


    private void OnSelectRoleClick(GameObject go)
    {

        GameCommand.StopBuyInforVoice();

        // A manual page stops the automatic cycle run by ChangeRole.
        isAutoChanging = false;
        // Steps through RoleIdList with wraparound: with 1001, 2001, 3001, Left from 1001 gives
        // 3001 and Right from 3001 gives 1001. An ID not in the list stays unchanged.
        for (int n = 0, k = RoleIdList.Count; n < k; n++)
        {
            if (OnshowRoleID == RoleIdList[n])
            {
                if (go.name.Equals("LeftBtn"))
                {
                    OnshowRoleID = n > 0 ? RoleIdList[n - 1] : RoleIdList[k - 1];
                }
                if (go.name.Equals("RightBtn"))
                {
                    OnshowRoleID = n < (k - 1) ? RoleIdList[n + 1] : RoleIdList[0];
                }
                break;
            }
        }

        UIImageDotListRefresh();
        RoleRefresh();
    }

	private void OnSelectRoleClick_Right()
	{

		for (int n = 0, k = RoleIdList.Count; n < k; n++)
		{
			if (OnshowRoleID == RoleIdList[n])
			{
				// Records the index being left before advancing; ChangeRole compares it with the
				// last index to stop.
				GameRoleCurNum = n;
                OnshowRoleID = n < (k - 1) ? RoleIdList[n + 1] : RoleIdList[0];
				break;
			}
		}

		UIImageDotListRefresh();
		RoleRefresh();
	}

    private void RoleRefresh()
    {
        GameCommand.PlayBuyInfoVoice(OnshowRoleID);

        // Earlier models are cleared before the role, the pet and the changer are added at fixed
        // positions; a null animator just skips its ShowTrigger.
        IdlesUnit.ClearIdles(-1.15f);
        charaAni = IdlesUnit.AddIdle(OnshowRoleID, new Vector3(-0.58f,-0.27f, 0));
        if (charaAni != null)
        {
            charaAni.SetTrigger("ShowTrigger");
        }

        petAni = IdlesUnit.AddIdle(DataCenter.Instance.PetDataHandle.curPetId, new Vector3(-1.2f, 1.33f, 1.04f));
        if (petAni != null)
        {
            petAni.SetTrigger("ShowTrigger");
        }

        // The changer ID comes from the shown role's config entry in
        // ConfigDataT<RoleData>.dataMap.
        changerAni = IdlesUnit.AddIdle(ConfigDataT<RoleData>.dataMap[OnshowRoleID].changerId, new Vector3(0.3f, -0.13f, 3f));
        if (changerAni != null)
        {
            changerAni.SetTrigger("ShowTrigger");
        }
    }

    
    IEnumerator SetAni()
    {
        yield return new WaitForSeconds(0f);       
    }


    protected override void OnHide()
    {
        base.OnHide();

        GameCommand.StopBuyInforVoice();
        // Undoes RoleDisplayInit so the next OnShow can rebuild the dots and render unit from
        // scratch.
        RoleDisplayRelease();

        // Pairs with RegisterNotify in OnShow, so PropDetailInfo notices stop while hidden.
        MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
    }

    private void ButtonClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, false, EnumDataDef.AudioType.Sound);
        // Dispatch goes by GameObject name, so renaming a button in the hierarchy silently
        // disables its branch.
        if (go.name.Equals("BeginBtn"))
        {
            BeginGameCtl();
        }
        else if (go.name.Equals("BackBtn"))
        {
            Hide();
            ShowPanel<MainPanel>();
        }
        else if (go.name.Equals("PetBtn"))
        {
            Hide();
            ShowPanel<PetPanel>();
        }
        else if (go.name.Equals("RoleBtn"))
        {
            Hide();
            ShowPanel<CharacterPanel>();
        }
        else if (go.name.Equals("AchieveBtn"))
        {
            Hide();
            UIBoxBase taskPanel = ShowPanel<TaskPanel>();
            taskPanel.SetStateData(2);
        }
        else if (go.name.Equals("DutyBtn"))
        {
            Hide();
            UIBoxBase taskPanel = ShowPanel<TaskPanel>();
            taskPanel.SetStateData(0);
        }
        else if (go.name.Equals("ShopBtn"))
        {
            // The shop opens over this panel without hiding it.
            ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Gift);
        }
        else if (go.name.Equals("ActivtyBtn"))
        {
            Logger.Log("<color=yellow>" + go.name + "</color>");
            // The activity starts only when the system caller returns 1; any other value shows a
            // tip instead.
            if (SingletonNoMono<SystemCaller>.Instance.GameAct_Function() == 1)
            {
                SingletonNoMono<SystemCaller>.Instance.GameActStart_Function();
            }
            else
            {
                TipData mData = new TipData(EnumDataDef.TipType.Activity, UILanguage.Activity);
                this.ShowPanel<TipPanel>(mData);
            }
        }
        else if (go.name.Equals("LeftBtn"))
        {
            OnSelectRoleClick(go);
        }
        else if (go.name.Equals("RightBtn"))
        {
            OnSelectRoleClick(go);
        }
        else if (go.name.Equals("UpRolebtn"))
        {
            // The action follows the mode last set by UIImageDotListRefresh.
            if (UPRoleBtn.ButtonMode == UIButtonDotMode.Stronger)
            {
                Hide();
                ShowPanel<CharacterPanel>();
            }
            else if (UPRoleBtn.ButtonMode == UIButtonDotMode.Get)
            {
                OnClickBuyRole();
            }
            else if (UPRoleBtn.ButtonMode == UIButtonDotMode.Using)
            {
                // Using makes the shown role current and writes the handle back; the refresh then
                // turns the button to Stronger.
                RoleDataHandle handle = DataCenter.Instance.RoleDataHandle;
                handle.curRoleID = OnshowRoleID;
                DataCenter.Instance.RoleDataHandle = handle;

                UIImageDotListRefresh();
            }
        }
    }


    private void OnClickBuyRole()
    {
        costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        // A cost type of 0 sends the role to the gift UI instead of a confirm tip.
        if (costTypeID != 0)
        {
            int costValue = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？", ConfigDataT<PropData>.dataMap[costTypeID].tips, costValue);

            TipData mData = new TipData(EnumDataDef.TipType.ConfirmCancle, sb.ToString());
            TipPanel tip = this.ShowPanel<TipPanel>(mData);
            // The purchase runs only if the player confirms, through OnConfirmBuyRole.
            tip.OnTipConfirm = OnConfirmBuyRole;
        }
        else
        {
            MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(OnshowRoleID);
        }
    }

    private void OnConfirmBuyRole(GameObject go)
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        // The cost is re-read from config for the shown role; this local shadows the field.
        int costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        int costValue = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;

        // MinusProp reports whether the deduction happened; on success the role is added and the
        // data is written back before the reward panel shows it.
        if (playerData.MinusProp(costTypeID, costValue))
        {
            RoleDataHandle handle = DataCenter.Instance.RoleDataHandle;
            playerData.AllAdd(OnshowRoleID);
            DataCenter.Instance.RoleDataHandle = handle;

            DataCenter.Instance.PlayerData = playerData;

            UIImageDotListRefresh();

            Dictionary<int, int> getpropInfo = new Dictionary<int, int>();
            getpropInfo.Add(OnshowRoleID, 1);
            GetPropContextInfo propInfo = new GetPropContextInfo(getpropInfo, "Image/DailyPanel/", "TitleCongratulationsGet");
            this.ShowPanel<GetPropPanel>(propInfo);
        }
        else
        {
            // Invoke finds the method by name, so renaming NoEnough2Pay breaks this without a
            // compile error.
            Invoke("NoEnough2Pay", 0f);
        }
    }

    private void NoEnough2Pay()
    {
        // One cost type routes to the gift manager's shortfall UI; any other shows a tip naming
        // the missing prop.
        if (costTypeID == 10042)
        {
            MonoSingleton<GiftManager>.Instance.DiamondAndGiftUnEnough();
        }
        else
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0}不足！", ConfigDataT<PropData>.dataMap[costTypeID].name);
            TipData mData = new TipData(EnumDataDef.TipType.Confirm, sb.ToString());
            this.ShowPanel<TipPanel>(mData);
        }
    }


    private void RoleDisplayRelease()
    {
        roleList.Clear();
        RemoveDynamicElements();

        this.HidePanel<CommonPanel>();

        IdlesUnit.ReleaseSourse();
    }

    private void BeginGameCtl()
    {
        // Starting requires the current role to be a key of RoleStateDic; otherwise a role-unlock
        // tip is shown.
        if (DataCenter.Instance.RoleDataHandle.RoleStateDic.ContainsKey(DataCenter.Instance.RoleDataHandle.curRoleID))
        {
            GameStateManager.Instance.ChangeGS<GSSelect>();
        }
        else
        {
            TipData mData = new TipData(EnumDataDef.TipType.Confirm, UILanguage.RoleUnlock);
            this.ShowPanel<TipPanel>(mData);
        }
    }

    public void PropDetailInfo(PropTotalInfo val)
    {
        // Notices arrive only while registered in OnShow; only a RoleAppear notice for prop 3041
        // refreshes the dots and button.
        if (val.ID == 3041 && val.SubMode == EnumDataDef.GameOtherInfo.RoleAppear)
        {
            UIImageDotListRefresh();
        }
    }
}
