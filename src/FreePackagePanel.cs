/*
 * A free gift popup. SetStateData fills its images from the Shopdata row named by the shop ID. The
 * first Sure click plays sounds and the get effect, adds that row's items to PlayerData at once,
 * and starts a timer whose callback hides the panel. Hiding stops the effects and advances
 * GiftManager's pass-win gift chain one step, from bronze to silver to gold to the unfree gift.
 * This panel binds no cancel button and does not pause the game.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine; using UnityEngine.Rendering; using UnityEngine.EventSystems; using UnityEngine.UI; using UnityEngine.Events; using UnityEngine.Profiling; 

public class FreePackagePanel : UIBoxBase
{
    /// <summary>
    /// Shared holder for the bound elements and the click guard, timer and effect handles used
    /// below.
    /// </summary>
    GiftControlObject GConOB = new GiftControlObject();

    #region 生命周期

    public FreePackagePanel()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        #region    

        GConOB.GiftBG = GetElement<UIImage>("BG/BG2");
        GConOB.SureBtn = GetElement<UIButton>("SureBtn");
        // Only the Sure button is bound, so closing happens through the timer after a claim.
        GConOB.SureBtn.OnBindEventClick(ButtonClick);
        GConOB.BGTitle = GetElement<UIImage>("BGTitle");
        GConOB.InfoDetail = GetElement<UIImage>("InfoDetail");
        GConOB.AdInfo = GetElement<UIImage>("AdInfo");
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
    }

    void OnShow_Init()
    {
        GConOB.Init(this);
        // Clears the guard so each show allows exactly one claim.
        GConOB.SureClick = false;
        GConOB.StartEffect();
    }

    protected override void OnHide()
    {
        OnHide_Init();
    }

    void OnHide_Init()
    {
        GConOB.StopEffect();
        // Each pass-win state moves to the next one; any other gift state is left as it is. For
        // example, PassWinSilverGift becomes PassWinGoldGift.
        switch (MonoSingleton<GiftManager>.Instance.giftState)
        {
            case EnumDataDef.GiftState.PassWinBronzeGift:
                MonoSingleton<GiftManager>.Instance.ChangeGiftState(EnumDataDef.GiftState.PassWinSilverGift);
                break;
            case EnumDataDef.GiftState.PassWinSilverGift:
                MonoSingleton<GiftManager>.Instance.ChangeGiftState(EnumDataDef.GiftState.PassWinGoldGift);
                break;
            case EnumDataDef.GiftState.PassWinGoldGift:
                MonoSingleton<GiftManager>.Instance.ChangeGiftState(EnumDataDef.GiftState.PassWinUnFreeGift);
                break;
            default:
                break;
        }
    }

    #endregion

    #region 页面接口
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // data must be a PackagePaymentInfo, because ShopID is read from it immediately.
        GConOB.ppInfo = data as PackagePaymentInfo;
        int key = GConOB.ppInfo.ShopID;

        GConOB.TXTID.SetText(key.ToString());

        #region 设置UI
        // Sprite paths are built from fields of the Shopdata row for key, so the key must be
        // present in dataMap.
        GConOB.GiftBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].baseMapId));
        GConOB.BGTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].giftTitleId));
        // AdInfo takes the place of the paid panels' PayInfo image.
        GConOB.AdInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].adInfo));
        GConOB.InfoDetail.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].artId));

        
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
                // Set before granting, so a second click during the hide delay grants nothing
                // more.
                GConOB.SureClick = true;

                AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans);
                AudioManager.Instance.PlayAudio("UI_reward", DataCenter.Instance.PlayerData.UICameraTrans);
                // The timer callback only hides the panel; unlike the paid flow, no GetPropPanel
                // follows.
                GConOB.ShowTime = Timer.CreateTimer(GConOB.showTime, ShowTimeAction);
                GConOB.EffectTfID3 = GConOB.PlayGetEffect();

                FreePackageSendCoods();
            }
        }
    }

    #endregion

    #region 功能函数

    public void ShowTimeAction(ParamTable pt)
    {
        Hide();
    }

    public void FreePackageSendCoods()
    {
        // The items come straight from this shop row's getItem, with no searchID indirection.
        Dictionary<int, int> packDict = ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].getItem;

        PetDataHandle petDataHandle = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;
        // Each entry is passed to AllAdd as a key and an amount, and the results are written back
        // through the DataCenter setters.
        foreach (KeyValuePair<int, int> obj in packDict)
        {
            data.AllAdd(obj.Key, obj.Value);
        }
        DataCenter.Instance.PlayerData = data;
        DataCenter.Instance.PetDataHandle = petDataHandle;
    }

    #endregion
}
