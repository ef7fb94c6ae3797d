/*
 * Checks the screens around a run: pause, payment, revive and defeat panels, gift panels and their
 * chain of gift states, the guide steps, scene loading and the speed and quit keys. Tests open
 * panels with Show, press buttons by hierarchy path with Click, advance time with Engine.Run, and
 * assert on which panels are shown, Time.timeScale, energy, props, GiftManager state and the
 * current game state. Tests that register with PropManager collect notice IDs in mNotices, and one
 * test calls the Host assembly's non-public static Program.Run through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pause, payment, revive and defeat screens, gifts, the guide, scene loading, keys.
/// </summary>
public class ScreenTests : GameTest, IProp
{
    /// <summary>
    /// Holds notice IDs in arrival order, and only for tests that register.
    /// </summary>
    readonly List<int> mNotices = new List<int>();

    public void PropDetailInfo(PropTotalInfo val) => mNotices.Add(val.ID);

    [Fact]
    public void PauseStopsPlayAndItsButtonsResumeRestartOrLeave()
    {
        StartRun();
        Show<PausePanel>();
        // Opening the pause panel sets timeScale to 0, and Continue restores it to 1 along with
        // play.
        Assert.Equal(0f, Time.timeScale);
        Click("PausePanel/InfoList/ContinueBtn");
        Assert.True(IsShown<GamePanel>() && !IsShown<PausePanel>());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameData.Instance.IsPlaying);

        Show<PausePanel>();
        Click("PausePanel/InfoList/RestartBtn");
        // Restarting with enough energy leaves it at 25. With energy at 0, Restart instead opens
        // PaymentPanel over the pause panel.
        Assert.Equal(25, Player.Energy);
        Player.Energy = 0;
        Engine.Run(1f);
        Show<PausePanel>();
        Click("PausePanel/InfoList/RestartBtn");
        Assert.True(IsShown<PaymentPanel>() && IsShown<PausePanel>());

        Click("PausePanel/InfoList/BackMapBtn");
        // Going back to the map logs a failed level and changes the state to GSSelect.
        Assert.True(Saw("[log] event faillevel 1 1"));
        Assert.IsType<GSSelect>(GameStateManager.Instance.pCurrentGS);
    }

    [Fact]
    public void EndlessPauseRestartsTheRunOrGoesToMain()
    {
        StartRun(true);
        Show<PausePanel>();
        Click("PausePanel/InfoList/RestartBtn");
        // In endless mode, Restart stays in GSEndless with energy at 30, and going back leads to
        // GSMain instead of GSSelect.
        Assert.IsType<GSEndless>(GameStateManager.Instance.pCurrentGS);
        Assert.Equal(30, Player.Energy);
        Engine.Run(1f);
        Show<PausePanel>();
        Click("PausePanel/InfoList/BackMapBtn");
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
    }

    [Fact]
    public void PaymentPanelStopsPlayWhileOpenAndClosesFromItsButton()
    {
        GameStateManager.Instance.ChangeGS<GSSelect>();
        Player.Energy = 4;
        // With 4 energy, choosing level 1 opens PaymentPanel and stops time. Closing it restores
        // time and play and leaves the state and the energy unchanged.
        Click("PassSelectPanel/PassScrollView/Content/LevelItem01");
        Assert.True(IsShown<PaymentPanel>());
        Assert.Equal(0f, Time.timeScale);
        Click("PaymentPanel/CloseBtn");
        Assert.False(IsShown<PaymentPanel>());
        Assert.True(GameData.Instance.IsPlaying);
        Assert.Equal(1f, Time.timeScale);
        Assert.IsType<GSSelect>(GameStateManager.Instance.pCurrentGS);
        Assert.Equal(4, Player.Energy);
    }

    [Fact]
    public void ReviveOfferCountsDownOnUnscaledTime()
    {
        StartRun();
        GameData.Instance.Distance = 42.7f;
        Show<ReBornPackPanel>();
        Assert.Equal(0f, Time.timeScale);
        // The distance is shown as a whole number padded to five digits: 42.7 becomes "00042".
        Assert.Equal("00042", Find("ReBornPackPanel/DistanceTip/Info/InfoTxt").GetComponent<Text>().text);
        Engine.Run(2.5f);
        // The slider moves while timeScale is 0, so the countdown runs on unscaled time: about
        // half after 2.5 s, and at 5.5 s the panel has given way to ReBornPanel.
        Assert.InRange(Find("ReBornPackPanel/DistanceSlider").GetComponent<Slider>().value, 0.45f, 0.55f);
        Engine.Run(3f);
        Assert.True(IsShown<ReBornPanel>() && !IsShown<ReBornPackPanel>());

        // With resurgenceUiClose set to 1, the offer stays open after 6 s.
        SingletonNoMono<GameGlobalData>.Instance.resurgenceUiClose = 1;
        Show<ReBornPackPanel>();
        Engine.Run(6f);
        Assert.True(IsShown<ReBornPackPanel>());
    }

    [Fact]
    public void ReviveOfferBuyUnpaidPausesAndFreeReviveRuns()
    {
        StartRun();
        Show<ReBornPackPanel>();
        Click("ReBornPackPanel/PackInfo/BuyBtn");
        // An unpaid purchase only logs the order and keeps the offer open past the countdown.
        Assert.True(Saw("[log] store order 1 unpaid"));
        Engine.Run(6f);
        Assert.True(IsShown<ReBornPackPanel>());

        GameData.Instance.CurHp = 0;
        // When opened with 1 and at 0 HP, Buy restores HP to MaxHp, leaves prop 10043 at 0, closes
        // the offer and resumes at timeScale 1.
        Show<ReBornPackPanel>(1);
        Click("ReBornPackPanel/PackInfo/BuyBtn");
        Assert.Equal(0, Player.GetProp(10043));
        Assert.Equal(GameData.Instance.MaxHp, GameData.Instance.CurHp);
        Assert.True(IsShown<GamePanel>() && !IsShown<ReBornPackPanel>());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ReviveOfferCloseOpensTheRoleGiftOrDefeat()
    {
        StartRun();
        Show<ReBornPackPanel>();
        Click("ReBornPackPanel/DistanceTip/CloseBtn");
        // Closing the offer opens RolePackagePanel. After AllAdd(3101), closing it leads to
        // ReBornPanel instead.
        Assert.True(IsShown<RolePackagePanel>());
        PlayerData data = Player;
        data.AllAdd(3101);
        Show<ReBornPackPanel>();
        Click("ReBornPackPanel/DistanceTip/CloseBtn");
        Assert.True(IsShown<ReBornPanel>());
    }

    [Fact]
    public void DefeatBackAndAgain()
    {
        StartRun();
        Show<ReBornPanel>();
        Assert.Equal(0f, Time.timeScale);
        Click("ReBornPanel/BtnList/AgainBtn");
        // Again mirrors Restart on the pause panel: it leaves 25 energy, and with 0 energy it
        // opens PaymentPanel.
        Assert.Equal(25, Player.Energy);
        Engine.Run(1f);
        Player.Energy = 0;
        Show<ReBornPanel>();
        Click("ReBornPanel/BtnList/AgainBtn");
        Assert.True(IsShown<PaymentPanel>() && IsShown<ReBornPanel>());
        Click("ReBornPanel/BtnList/BackBtn");
        Assert.True(Saw("[log] event faillevel 1 1"));
        Assert.IsType<GSSelect>(GameStateManager.Instance.pCurrentGS);

        // From an endless run, Back leads to GSMain.
        StartRun(true);
        Show<ReBornPanel>();
        Click("ReBornPanel/BtnList/BackBtn");
        Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS);
    }

    [Fact]
    public void RebornFreePanelOpensAndCloses()
    {
        RebornFreePanel panel = Show<RebornFreePanel>();
        Assert.True(IsShown<RebornFreePanel>());
        panel.Hide();
        Assert.False(IsShown<RebornFreePanel>());
    }

    [Fact]
    public void PaidGiftOrdersOnceAtATimeAndGrantsWhenPaid()
    {
        Show<FirePackagePanel>(new PackagePaymentInfo { ShopID = 81 });
        Assert.Equal("81", Find("FirePackagePanel/ID").GetComponent<Text>().text);
        // ShopID 81 is shown in the ID text and picks the background sprite whose name ends in 81.
        Assert.Equal("Image/CommonIcon/bg81", Find("FirePackagePanel/BG/BG2").GetComponent<Image>().sprite.name);
        Click("FirePackagePanel/SureBtn");
        Click("FirePackagePanel/SureBtn");
        // While orders go unpaid, each click logs its own unpaid order.
        Assert.Equal(2, Engine.Lines.FindAll(l => l == "[log] store order 0 unpaid").Count);

        GiftManager.Instance.ChangeGiftState(EnumDataDef.GiftState.ThirdPassSecondPropGift);
        PropManager.Instance.RegisterNotify(this);
        // Once orders are paid, a single click unlocks pet 50003 and makes it the running pet,
        // sets prop 10042 to 150 and sends notice 3123. After 2 s GetPropPanel has replaced the
        // gift panel.
        Billing.AppStore.PaysOrder = item => true;
        Click("FirePackagePanel/SureBtn");
        Assert.True(DataCenter.Instance.PetDataHandle.CheckPetUnlock(50003));
        Assert.Equal(150, Player.GetProp(10042));
        Assert.Equal(50003, PetService.Instance.GetRunningPet().Id);
        Assert.Equal(new List<int> { 3123 }, mNotices);
        Engine.Run(2f);
        Assert.True(IsShown<GetPropPanel>() && !IsShown<FirePackagePanel>());

        Show<FirePackagePanel>(new PackagePaymentInfo { ShopID = 81 });
        Click("FirePackagePanel/CancelBtn");
        Assert.False(IsShown<FirePackagePanel>());
    }

    [Fact]
    public void HostRefusesThePaidPathAndTakesTypeArguments()
    {
        MethodInfo run = Assembly.Load("Host").GetType("Program").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);
        // The command line is split on spaces and passed as Run's single string-array argument.
        void Host(string line) => run.Invoke(null, new object[] { line.Split(' ') });
        Show<FirePackagePanel>(new PackagePaymentInfo { ShopID = 81 });
        Host("call FirePackagePanel onPurchaseSuccessed 0");
        Host("call FirePackagePanel GameFinishPackageSendCoods");
        // Purchase calls made through the host grant nothing: prop 10042 stays at 100 and the pet
        // stays locked. A state change with a type argument does go through.
        Assert.Equal(100, Player.GetProp(10042));
        Assert.False(DataCenter.Instance.PetDataHandle.CheckPetUnlock(50003));
        Host("call GameStateManager ChangeGS GSEndless");
        Assert.IsType<GSEndless>(GameStateManager.Instance.pCurrentGS);
    }

    [Fact]
    public void PaidGiftInTheRunStopsPlayAfterATenthOfASecond()
    {
        StartRun();
        FirePackagePanel panel = Show<FirePackagePanel>(new PackagePaymentInfo { ShopID = 83 });
        // Inside a run, a paid gift leaves play running at first, stops it by 0.2 s and resumes it
        // on Hide.
        Assert.True(GameData.Instance.IsPlaying);
        Engine.Run(0.2f);
        Assert.False(GameData.Instance.IsPlaying);
        panel.Hide();
        Assert.True(GameData.Instance.IsPlaying);
    }

    [Fact]
    public void FreeGiftGrantsOnceAndMovesTheChain()
    {
        Show<FreePackagePanel>(new PackagePaymentInfo { ShopID = 86 });
        Click("FreePackagePanel/SureBtn");
        Click("FreePackagePanel/SureBtn");
        // Two clicks grant the free gift only once, for 2500 of prop 10041. After 2 s the panel is
        // closed and the chain has moved to PassWinSilverGift.
        Assert.Equal(2500, Player.GetProp(10041));
        Engine.Run(2f);
        Assert.False(IsShown<FreePackagePanel>());
        Assert.Equal(EnumDataDef.GiftState.PassWinSilverGift, GiftManager.Instance.giftState);
        GiftManager.Instance.GetBeautifulGift();
        // The next GetBeautifulGift opens the panel with no children under Effect3. The call after
        // that moves the chain to PassWinUnFreeGift, and opening and closing the panel directly
        // does not move it further.
        Assert.Equal(0, Find("FreePackagePanel/BG/Effect3").transform.childCount);
        Panel<FreePackagePanel>().Hide();
        GiftManager.Instance.GetBeautifulGift();
        Panel<FreePackagePanel>().Hide();
        Assert.Equal(EnumDataDef.GiftState.PassWinUnFreeGift, GiftManager.Instance.giftState);
        Panel<FreePackagePanel>().Show();
        Panel<FreePackagePanel>().Hide();
        Assert.Equal(EnumDataDef.GiftState.PassWinUnFreeGift, GiftManager.Instance.giftState);
    }

    [Fact]
    public void SecondFreeGiftGrantsTwiceAndOffersThePaidGift()
    {
        StartRun();
        GiftManager.Instance.ChangeGiftState(EnumDataDef.GiftState.ThirdPassPropGift);
        Show<FreeTwoPackagePanel>(new PackagePaymentInfo { ShopID = 89 });
        // This gift stops play as soon as it is shown.
        Assert.False(GameData.Instance.IsPlaying);
        PropManager.Instance.RegisterNotify(this);
        Click("FreeTwoPackagePanel/SureBtn");
        Assert.Equal(new List<int> { 3123 }, mNotices);
        Assert.Equal(2, Player.GetProp(10043));
        Assert.Equal(50001, PetService.Instance.GetRunningPet().Id);
        Engine.Run(2f);
        // The grant comes in two parts: the click gives 2 of prop 10043, notice 3123 and pet
        // 50001, and a third 10043 arrives after 2 s. Then the chain moves on and the paid gift 81
        // opens.
        Assert.Equal(3, Player.GetProp(10043));
        Assert.Equal(EnumDataDef.GiftState.ThirdPassSecondPropGift, GiftManager.Instance.giftState);
        Assert.True(IsShown<FirePackagePanel>());
        Assert.Equal("81", Find("FirePackagePanel/ID").GetComponent<Text>().text);
    }

    [Fact]
    public void GuideStepsReportTheirPresses()
    {
        Show<RushModPanel>();
        GuidePanel guide = Show<GuidePanel>();
        GameObject first = Find("RushModPanel/RoleChoose/useImg");
        GameObject second = Find("RushModPanel/RoleChoose/RoleRawImg");
        guide.StartStep2();
        Engine.Run(3.1f);
        // Step 2 finishes by itself after 3.1 s.
        Assert.Contains(2, Player.FinishedGuides);

        guide.StartStep3(first);
        Assert.Equal(new Color(0, 0, 0, 0.7f), Find("GuidePanel/Mask").GetComponent<Image>().color);
        // Step 3 darkens the mask and gives the target a Canvas and a tempPoint child. Clicking
        // the target finishes the step.
        Assert.NotNull(first.GetComponent<Canvas>());
        Assert.NotNull(first.transform.Find("tempPoint"));
        Engine.Click(first);
        Assert.Contains(3, Player.FinishedGuides);

        int jumps = 0;
        EventTriggerListener.Get(second).onDown = go => jumps++;
        guide.StartStep4(second);
        Engine.Click(second);
        Assert.Contains(4, Player.FinishedGuides);
        Engine.Click(second);
        // The target's own onDown listener still fires on both clicks during step 4, while the
        // step finishes on the first click.
        Assert.Equal(2, jumps);

        guide.StartStep8(second);
        Engine.Click(second);
        Assert.Contains(8, Player.FinishedGuides);
        // Step 8 removes the target's Canvas, and Hide removes the tempPoint that step 3 added.
        Assert.Null(second.GetComponent<Canvas>());
        guide.Hide();
        Assert.Null(first.transform.Find("tempPoint"));
    }

    [Fact]
    public void GuideStep14WalksToTheRoleThenUseThenBegin()
    {
        PlayerData data = Player;
        // With GuideGroup[3] set to 1, opening RushModPanel brings up the guide. Step 14 finishes
        // only after the second right press, and Begin closes the guide.
        data.GuideGroup[3] = 1;
        Show<RushModPanel>();
        Assert.True(IsShown<GuidePanel>());
        Click("RushModPanel/RoleChoose/RightBtn");
        Assert.DoesNotContain(14, Player.FinishedGuides);
        Click("RushModPanel/RoleChoose/RightBtn");
        Assert.Contains(14, Player.FinishedGuides);
        Click("RushModPanel/RoleChoose/UpRolebtn");
        Click("RushModPanel/BeginBtn");
        Assert.False(IsShown<GuidePanel>());
    }

    [Fact]
    public void LoadingPanelAddsADotAFrameAndClosesOnce()
    {
        GameStateManager.Instance.ChangeGS<GSGame>();
        Text text = Find("LoadingPanel/LoadingRemind").GetComponent<Text>();
        Engine.Frame();
        Engine.Frame();
        // The text gains one dot per frame, so after two frames it ends in two dots.
        Assert.Equal("正在加载中..", text.text);
        Engine.Run(1f);
        Assert.Null(Panel<LoadingPanel>());
        Assert.Equal("GameScreen", Application.loadedLevelName);
        // After 1 s the loading panel is gone, GameScreen is loaded and save.json exists in
        // SaveDir.
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(SaveDir, "save.json")));
        GameSceneManager.Instance.FinishChangeScene();
    }

    [Fact]
    public void SpeedAndQuitKeys()
    {
        Engine.PressKey(KeyCode.T);
        Engine.Frame();
        // T raises timeScale to 1.1 after one frame, and R sets it back to 1.
        Assert.Equal(1.1f, Time.timeScale, 3);
        Key(KeyCode.R);
        Assert.Equal(1f, Time.timeScale);
        // GameStop sets timeScale to 0 and GameContinue resumes play. Escape asks the engine to
        // quit.
        GameSceneManager.Instance.GameStop();
        Assert.Equal(0f, Time.timeScale);
        GameSceneManager.Instance.GameContinue();
        Assert.True(GameData.Instance.IsPlaying);
        Key(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }
}
