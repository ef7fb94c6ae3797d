/*
 * Runs the revive offer shown when a run ends, with the game paused and a countdown bar ticking
 * down. The offer revives through a free path or a store order. OnShow pauses the game, resets the
 * state and timer, and subscribes to purchase results. OnHide resumes the game and unsubscribes.
 * Update drains the timer. When the timer runs out with the limit enabled, or Close is pressed,
 * the panel gives way to the gift package panel or the retry panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ReBornPackPanel : UIBoxBase, IPurchase
{
    private bool TimeLimitFlag;
    private bool BuySDK;

    private int DistanceDigit = 5;
    private UIImage ButtonInfo,BtnInfo;
    private Text DistanceTxt;
    private Slider DistanceSlider;
    private int StateID;

    private bool Countdown_flag;
    /// <summary>
    /// timeMax keeps its 5-second default only until InfoRefresh loads the configured close time on
    /// each show.
    /// </summary>
    private float timecur,timeMax = 5.0f;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("PackInfo/BuyBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("DistanceTip/CloseBtn").OnBindEventClick(ButtonClick);

        DistanceSlider = transform.Find("DistanceSlider").GetComponent<Slider>();
        DistanceTxt = transform.Find("DistanceTip/Info/InfoTxt").GetComponent<Text>();

        ButtonInfo = GetElement<UIImage>("PackInfo/BuyBtn/Img");
        BtnInfo = GetElement<UIImage>("PackInfo/BtnInfo");
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameSceneManager.Instance.GameContinue();
        
        PurchaseManager.Instance.UnRegisterNotify(this);
    }
    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("showshop", "ReBorn", "1");
        
        // Every show starts in the purchase state. SetStateData can switch it to the free state
        // (1).
        StateID = 0;
        InfoAndButtonControl();

        GameSceneManager.Instance.GameStop();
        InfoRefresh();

        // Subscribing only while visible means onPurchaseSuccessed reaches this panel only when it
        // can still revive. OnHide removes the subscription.
        PurchaseManager.Instance.RegisterNotify(this);
    }

    void Update()
    {
        StartNumFlashToBorn();
    }

    public void StartNumFlashToBorn()
    {
        if (Countdown_flag)
        {
            if (!BuySDK)
            {//购买商店时暂停计时
                // The timer uses unscaled time, so it keeps falling even if Time.timeScale is
                // changed while the game is stopped.
                timecur -= Time.unscaledDeltaTime;
            }
            if (timecur >= 0)
            {
                // This is the fraction of time left. With timeMax 5 and 2 seconds gone, timecur is
                // 3 and the value is 0.6. A zero timeMax gives 0 here instead of dividing by zero.
                DistanceSlider.value = timecur > 0 ? timecur / timeMax : 0;
            }
            else
            {
                // Clearing the flag makes the expiry branch run once. If TimeLimitFlag is false,
                // the bar just stops and the panel stays open.
                Countdown_flag = false;
                if (TimeLimitFlag)
                {
                    Hide();
                    ShowPanel<ReBornPanel>();
                }
            }
        }
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BuyBtn"))
        {
            if (StateID == 1)
            {
                PlayerData data = DataCenter.Instance.PlayerData;
                // The free revive spends one of this prop before reviving.
                data.MinusProp(10043, 1);
                DataCenter.Instance.PlayerData = data;

                if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
                {
                    BuyAction<BattleSpacePanel>();
                }
                else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
                {
                    // GSGame and GSEndless both go back to GamePanel after reviving.
                    BuyAction<GamePanel>();
                }
                else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
                {
                    BuyAction<GamePanel>();
                }
            }
            else
            {
                // This freezes the countdown until InfoRefresh clears it on the next show.
                BuySDK = true;
                //SDK参数
                PurchaseManager.Instance.OrderItem((int)EIAPAction.ReBornPackage);
            }
            
        }
        else if (go.name.Equals("CloseBtn"))
        {
            bool isOpenGift = MonoSingleton<GiftManager>.Instance.IsOpenGiftUIAfterReborn();
            if (isOpenGift)
            {
                this.Hide();
                PackagePaymentInfo info = new PackagePaymentInfo();
                info.ShopID = MonoSingleton<GiftManager>.Instance.GetGiftType();
                // The gift type and JumpFlag 1 are passed to RolePackagePanel as its state data.
                info.JumpFlag = 1;
                this.ShowPanel<RolePackagePanel>(info, null);
            }
            else
            {
                this.Hide();
                this.ShowPanel<ReBornPanel>(null, null);
            }
        }
    }
    public override void SetStateData(object data, UIBoxBase box = null)
    {
        // A null value converts to 0, the purchase state. Values other than 0 or 1 leave the
        // button as it is.
        StateID = System.Convert.ToInt32(data);
        if (StateID == 1)
        {
            ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/Freebtn"));
            BtnInfo.gameObject.SetActive(false);
        }
        else if (StateID == 0)
        {
            InfoAndButtonControl();
        }
    }
    public void InfoAndButtonControl()
    {
        //提示
        if (SingletonNoMono<SystemCaller>.Instance.ShowTip_Function() == 1)
        {
            BtnInfo.gameObject.SetActive(true);
        }
        else
        {
            BtnInfo.gameObject.SetActive(false);
        }

        //Buy or Get
        if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
        {
            ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/SkillGiftBuy"));
        }
        else
        {
            ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/SkillGiftGet"));
        }
    }

    void InfoRefresh()
    {
        // A setting of exactly 1.0 turns off auto-close, so expiry only stops the bar. Any other
        // value lets expiry open ReBornPanel.
        if (SingletonNoMono<GameGlobalData>.Instance.resurgenceUiClose == 1.0f)
        {
            TimeLimitFlag = false;
        }
        else
        {
            TimeLimitFlag = true;
        }
        
        // The distance is truncated to an int before LocalNum formats it with DistanceDigit (5).
        DistanceTxt.text = LocalNum((int)GameData.Instance.Distance, DistanceDigit, false);
        
        Countdown_flag = true;
        timeMax = SingletonNoMono<GameGlobalData>.Instance.resurgenceUiCloseTime;
        timecur = timeMax; 

        BuySDK = false;
    }

    public void BuyAction<T>() where T:UIBoxBase
    {
        // Hide runs first, so OnHide resumes the game and unsubscribes before the role is revived
        // and HP is refilled to MaxHp.
        Hide();
        SingletonNoMono<RoleService>.Instance.GetRunningRole().Reborn();
        GameData.Instance.CurHp = GameData.Instance.MaxHp;
        ShowPanel<T>();
    }

    #region 更新
    /// <summary>
    /// Only the ReBornPackage order, the one placed by this panel, triggers a revive.
    /// </summary>
    public void onPurchaseSuccessed(int type)
    {
        if (type == (int)EIAPAction.ReBornPackage)
        {
            Logger.Log("Successed SendGoods");
            
            // Uses the same state-to-panel routing as the free revive in ButtonClick.
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
            {
                BuyAction<BattleSpacePanel>();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
            {
                BuyAction<GamePanel>();
            }
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
            {
                BuyAction<GamePanel>();
            }
        }
    }


    public void onPurchaseFailed()
    {
        // A failed order changes nothing here.
        return;
    }
    #endregion
}
