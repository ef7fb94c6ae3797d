/*
 * A paid gift-pack popup. OnCreate binds the UI elements and button handlers into a shared
 * GiftControlObject. SetStateData maps the shop ID to an EIAPAction and loads sprites from that
 * Shopdata row, and the Sure button orders that action through PurchaseManager. While shown, the
 * panel is registered as a purchase listener. On a granted purchase it plays the reward effect,
 * adds the configured items to PlayerData and passes ShowTimeAction to a timer, which hides the
 * panel and opens GetPropPanel. In the GameScreen scene the game is stopped shortly after showing
 * and resumed on hide.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine; using UnityEngine.Rendering; using UnityEngine.EventSystems; using UnityEngine.UI; using UnityEngine.Events; using UnityEngine.Profiling; 

public class FirePackagePanel : UIBoxBase, IPurchase
{
    /// <summary>
    /// Holds every bound element plus the per-show state the handlers share: the SureClick guard,
    /// ppInfo, the timer and effect handles, and propDictionary.
    /// </summary>
    GiftControlObject GConOB = new GiftControlObject();

    #region 生命周期

    public FirePackagePanel()
    {
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        #region    

        GConOB.GiftBG = GetElement<UIImage>("BG/BG2");
        GConOB.SureBtn = GetElement<UIButton>("SureBtn");
        // Sure and Cancel get separate handlers, and each still checks the clicked object's name
        // before acting.
        GConOB.SureBtn.OnBindEventClick(ButtonClick);
        GConOB.CancelBtn = GetElement<UIButton>("CancelBtn");
        GConOB.CancelBtn.OnBindEventClick(ButtonClickCancel);
        GConOB.BGTitle = GetElement<UIImage>("BGTitle");
        GConOB.PayInfo = GetElement<UIImage>("PayInfo");
        GConOB.ButtonInfo = GetElement<UIImage>("SureBtn/Img");
        GConOB.InfoDetail = GetElement<UIImage>("InfoDetail");
        GConOB.TXTID = GetElement<UIText>("ID");
        GConOB.EffectTf = transform.Find("BG/Effect");
        GConOB.EffectTf2 = transform.Find("BG/Effect2");
        GConOB.EffectTf3 = transform.Find("BG/Effect3");
        GConOB.EffectTf_Btn = transform.Find("SureBtn/Effect");

        #endregion
    }

    protected override void OnShow()
    {
        OnShow_Init();
        // Pairs with UnRegisterNotify, which runs last in OnHide, so purchase callbacks are
        // received only between show and hide.
        PurchaseManager.Instance.RegisterNotify(this);
        // The coroutine is hosted on GameInterface.Instance, so the pause runs 0.1 seconds after
        // the panel opens, not at once.
        GameInterface.Instance.StartCoroutine(PauseGameAfter(0.1F));
    }

    System.Collections.IEnumerator PauseGameAfter(float delay)
    {
        yield return new UnityEngine.WaitForSeconds(delay);

        // Only the GameScreen scene is paused, and OnHide resumes under the same scene check.
        if (Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameStop();
        }
    }

    void OnShow_Init()
    {
        // Reports a "showshop" event tagged with this panel's name and "1" through SystemCaller.
        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "FirePackagePanel", "1");

        GConOB.Init(this);
        // Clears the guard so each fresh show accepts one order click again.
        GConOB.SureClick = false;
        GConOB.StartEffect();
        GConOB.PayInfoWithButtonControl();
    }

    protected override void OnHide()
    {
        GConOB.StopEffect();

        if (Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameContinue();
        }

        // 留着最后注销
        PurchaseManager.Instance.UnRegisterNotify(this);
    }

    #endregion

    #region 页面接口

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // data must be a PackagePaymentInfo, because ShopID is read from it on the next line.
        GConOB.ppInfo = data as PackagePaymentInfo;
        int key = GConOB.ppInfo.ShopID;

        GConOB.TXTID.SetText(key.ToString());

        // Only shop IDs 81 to 85 get a purchase action; for example, 83 becomes SuperManPackage.
        // Any other ID returns here, after the ID text is set but before any sprite is loaded.
        switch (key)
        {
            case 81://宠物炸弹
                GConOB.ppInfo.payAction = EIAPAction.PetPackage;
                break;
            case 82://助教礼包
                GConOB.ppInfo.payAction = EIAPAction.TeacherPackage;
                break;
            case 83://tnt礼包
                GConOB.ppInfo.payAction = EIAPAction.SuperManPackage;
                break;
            case 84://GG礼包
                GConOB.ppInfo.payAction = EIAPAction.GGPackage;
                break;
            case 85://许愿盒
                GConOB.ppInfo.payAction = EIAPAction.BigDiamond;
                break;
            default:
                return;
        }
        
        #region 设置UI
        // Each sprite path is a folder prefix plus a field of the Shopdata row for key, so the key
        // must exist in dataMap.
        GConOB.GiftBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].baseMapId));
        GConOB.BGTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].giftTitleId));
        GConOB.PayInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/ShopPanel/" + ConfigDataT<Shopdata>.dataMap[key].costHintId));
        GConOB.InfoDetail.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + ConfigDataT<Shopdata>.dataMap[key].artId));
        #endregion
    }
    #endregion

    #region 点击事件
    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("SureBtn"))
        {
            // The guard stops repeated orders while one is pending; onPurchaseFailed or the next
            // OnShow clears it.
            if (!GConOB.SureClick)
            {
                GConOB.SureClick = true;

                AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans);
                // The int value of the chosen payAction is the item number ordered.
                PurchaseManager.Instance.OrderItem((int)GConOB.ppInfo.payAction);
            }
        }
    }

    private void ButtonClickCancel(GameObject go)
    {
        if (go.name.Equals("CancelBtn"))
        {
            AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans);
            // Hide leads to OnHide, which stops effects, resumes the game and unregisters the
            // listener.
            Hide();
        }
    }
    #endregion

    #region 功能函数
    void Update()
    {
        // Advances GConOB's timing every frame, which the show timer and effects depend on.
        GConOB.TimeControl();
    }

    public void ShowTimeAction(ParamTable pt)
    {
        Hide();

        // propDictionary was filled by GameFinishPackageSendCoods on success, so it lists exactly
        // the items just granted.
        GetPropContextInfo info = new GetPropContextInfo(GConOB.propDictionary, "Image/DailyPanel/", "TitleCongratulationsGet");

        this.ShowPanel<GetPropPanel>(info);

    }

    public void GameFinishPackageSendCoods()
    {
        // Two lookups: the shop ID's row supplies searchID, and the row with that ID supplies
        // getItem. For example, ShopID 81 with searchID 90 grants row 90's items.
        Dictionary<int, int> packDict = ConfigDataT<Shopdata>.dataMap[ConfigDataT<Shopdata>.dataMap[GConOB.ppInfo.ShopID].searchID].getItem;
        GConOB.propDictionary = packDict;

        PetDataHandle petDataHandle = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;
        // Each entry is passed to AllAdd as a key and an amount.
        foreach (KeyValuePair<int, int> obj in packDict)
        {
            data.AllAdd(obj.Key, obj.Value);
        }
        // The fetched objects are written back through the DataCenter setters after the additions.
        DataCenter.Instance.PlayerData = data;
        DataCenter.Instance.PetDataHandle = petDataHandle;
    }

    #endregion

    #region IPurchase
    public void onPurchaseSuccessed(int type)
    {
        // Only these five actions grant rewards. TeacherPackage, GGPackage and BigDiamond, which
        // SetStateData can also assign, skip this block.
        switch (type)
        {
            case (int)EIAPAction.PetPackage:
            case (int)EIAPAction.PurchasePackage33:
            case (int)EIAPAction.PurchasePackage34:
            case (int)EIAPAction.PurchasePackage35:
            case (int)EIAPAction.SuperManPackage:
                {
                    AudioManager.Instance.PlayAudio("UI_reward", DataCenter.Instance.PlayerData.UICameraTrans);
                    GConOB.ShowTime = Timer.CreateTimer(GConOB.showTime, ShowTimeAction);
                    GConOB.EffectTfID3 = GConOB.PlayGetEffect();

                    GameFinishPackageSendCoods();

                    // Runs only in the granting case, after the items have been added.
                    PropManager.Instance.PropDetailItem(new PropTotalInfo(3123, Vector3.zero, 0, EnumDataDef.GameOtherInfo.PropInfo, 0));
                    break;
                }
        }

        // This check runs for every purchase type. In ThirdPassSecondPropGift it replaces all pets
        // with pet 50003.
        if (GiftManager.Instance.giftState == EnumDataDef.GiftState.ThirdPassSecondPropGift)
        {
            SingletonNoMono<PetService>.Instance.ClearAllPets();
            SingletonNoMono<PetService>.Instance.CreatPet(50003);
        }
    }

    void AutoHide(ParamTable pt)
    {
        Hide();
    }


    public void onPurchaseFailed()
    {
        // Re-enables the Sure button so the player can order again.
        GConOB.SureClick = false;
    }


    #endregion
}
