/*
 * A free gift popup with a second grant step. Showing pauses the game at once in the GameScreen
 * scene, and SetStateData loads the row's sprites and starts the effects. A Sure click plays
 * sounds and the effect, adds the Shopdata row's items and starts a timer that hides the panel.
 * OnHide resumes the game and adds the same row's items again through GameFinishPackageSendCoods,
 * whether or not Sure was clicked. It then asks GiftManager for the follow-up gift of the current
 * pass stage.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine; using UnityEngine.Rendering; using UnityEngine.EventSystems; using UnityEngine.UI; using UnityEngine.Events; using UnityEngine.Profiling; 

public class FreeTwoPackagePanel : UIBoxBase
{
    /// <summary>
    /// Shared holder for the bound elements and the click guard, timer and effect handles.
    /// </summary>
    GiftControlObject GConOB = new GiftControlObject();

    #region 生命周期

    public FreeTwoPackagePanel()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        #region    

        GConOB.GiftBG = GetElement<UIImage>("BG/BG2");
        GConOB.SureBtn = GetElement<UIButton>("SureBtn");
        GConOB.SureBtn.OnBindEventClick(ButtonClick);
        GConOB.BGTitle = GetElement<UIImage>("BGTitle");
        GConOB.PayInfo = GetElement<UIImage>("PayInfo");
        GConOB.InfoDetail = GetElement<UIImage>("InfoDetail");
        GConOB.TXTID = GetElement<UIText>("ID");
        GConOB.EffectTf = transform.Find("BG/Effect");
        GConOB.EffectTf2 = transform.Find("BG/Effect2");
        GConOB.EffectTf3 = transform.Find("BG/Effect3");
        GConOB.EffectTf_Btn = transform.Find("SureBtn/Effect");

        #endregion
    }

    void Update()
    {
        // Advances GConOB's timing each frame, which the hide timer relies on.
        GConOB.TimeControl();
    }

    protected override void OnShow()
    {
        OnShow_Init();
        // The pause is immediate, with no delay, and OnHide resumes under the same scene check.
        if (Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameStop();
        }
    }

    void OnShow_Init()
    {
        GConOB.Init(this);
        // Clears the guard so each show allows one claim.
        GConOB.SureClick = false;
    }

    protected override void OnHide()
    {
        // The game is resumed before OnHide_Init grants items and changes the gift state.
        if (Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameContinue();
        }
        OnHide_Init();
    }

    void OnHide_Init()
    {
        GConOB.StopEffect();
        // Adds this row's items on every hide, including after a Sure click that already added
        // them.
        GameFinishPackageSendCoods();
        // Each pass-prop stage calls its own second-gift step on GiftManager; any other state
        // triggers none.
        if(MonoSingleton<GiftManager>.Instance.giftState == EnumDataDef.GiftState.SecondPassPropGift)
        {
            MonoSingleton<GiftManager>.Instance.SecondPassPropSecondGift();
        }
        else if(MonoSingleton<GiftManager>.Instance.giftState == EnumDataDef.GiftState.ThirdPassPropGift)
        {
            MonoSingleton<GiftManager>.Instance.ThirdPassSecondPropGift();
        }
        else if(MonoSingleton<GiftManager>.Instance.giftState == EnumDataDef.GiftState.FourthPassPropGift)
        {
            MonoSingleton<GiftManager>.Instance.FourthPassPropSecondGift();
        }
    }

    #endregion

    #region 功能函数

    public void ShowTimeAction(ParamTable pt)
    {
        Hide();
    }

    public void GameFinishPackageSendCoods()
    {
        Dictionary<int, int> packDict = ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].getItem;

        PetDataHandle petDataHandle = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int, int> obj in packDict)
        {
            data.AllAdd(obj.Key, obj.Value);
        }
        DataCenter.Instance.PlayerData = data;
        DataCenter.Instance.PetDataHandle = petDataHandle;
    }

    #endregion

    #region 页面接口

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        GConOB.ppInfo = data as PackagePaymentInfo;
        int key = GConOB.ppInfo.ShopID;

        GConOB.TXTID.SetText(key.ToString());

        #region 设置UI
        GConOB.GiftBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].baseMapId));
        GConOB.BGTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].giftTitleId));
        GConOB.PayInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/ShopPanel/" + ConfigDataT<Shopdata>.dataMap[key].costHintId));
        GConOB.InfoDetail.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].artId));

        // Effects start here, once the data is set, rather than in OnShow_Init.
        GConOB.StartEffect();
        #endregion
    }
    #endregion

    #region 点击事件
    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("SureBtn"))
        {
            if (!GConOB.SureClick)
            {
                // Set before granting, so further clicks during the hide delay do nothing.
                GConOB.SureClick = true;

                AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans);
                AudioManager.Instance.PlayAudio("UI_reward", DataCenter.Instance.PlayerData.UICameraTrans);
                GConOB.ShowTime = Timer.CreateTimer(GConOB.showTime, ShowTimeAction);
                GConOB.EffectTfID3 = GConOB.PlayGetEffect();

                FreePackageSendCoods();

                // Runs after the items are added, for every Sure claim.
                PropManager.Instance.PropDetailItem(new PropTotalInfo(3123, Vector3.zero, 0, EnumDataDef.GameOtherInfo.PropInfo, 0));
            }
        }
        
        else if (go.name.Equals("CancelBtn"))
        {
            AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans);
            Hide();
        }
    }
    #endregion

    #region
    public void FreePackageSendCoods()
    {
        // Only in ThirdPassPropGift, pet 50001 is created, and only if it is not unlocked yet, so
        // a repeat claim does not create it twice.
        if (MonoSingleton<GiftManager>.Instance.giftState == EnumDataDef.GiftState.ThirdPassPropGift)
        {
            if (DataCenter.Instance.PetDataHandle.CheckPetUnlock(50001) == false)
            {
                SingletonNoMono<PetService>.Instance.CreatPet(50001);
            }
        }

        // The row's items are then added as in GameFinishPackageSendCoods, and the results are
        // written back through the DataCenter setters.
        Dictionary<int, int> packDict = ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].getItem;
        PetDataHandle petDataHandle = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int, int> obj in packDict)
        {
            data.AllAdd(obj.Key, obj.Value);
        }
        DataCenter.Instance.PlayerData = data;
        DataCenter.Instance.PetDataHandle = petDataHandle;
    }

    #endregion
}
