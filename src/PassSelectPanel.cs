/*
 * Builds the level-selection screen. Each time it is shown, it creates one map item for every
 * level found in the pass data and places it at the matching entry of itemPositions. It then marks
 * the current unlocked level with a bobbing pointer, scrolls to that level, and refreshes three
 * timed diamond reward points. OnCreate must run first, because it caches the pass data, the
 * scroll view, the two item templates and the reward points that OnShow uses. Hiding removes the
 * dynamically added elements and the common panel, so each show rebuilds the items from current
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using EnumDataDef;
using UGUI;
using UnityEngine;
using UnityEngine.UI;
using Action = System.Action;


/// <summary>
///     关卡选择
/// </summary>
public class PassSelectPanel : UIBoxBase
{
    /// <summary>
    /// Map coordinates for each level, indexed by level number minus one; it needs an entry for
    /// every level that gets drawn, up to MaxPassCount.
    /// </summary>
    [SerializeField] public List<Vector3> itemPositions = new List<Vector3>();

    /// <summary>
    /// Maps each level number to its lock flag; a negative flag is drawn with the locked sprite.
    /// </summary>
    private Dictionary<int, int> passInfo;

    private List<UIPassItem> passItems;

    private UITweenPosition CurLvPoint;
    private GiftPoint GiftPoint1;

    private GiftPoint GiftPoint2;
    private GiftPoint GiftPoint3;

    private BetterScroll PassScrollView;

    private RectTransform Content;

    public Vector3 firstPos = new Vector3(160f, 0, 0);

    private HorizontalLayoutGroup Grid;

    private GameObject LevelItem;

    private GameObject LevelBossItem;

    public Sprite lockedLv;

    /// <summary>
    /// Highest level number that InitLevels walks through; it is read once in OnCreate.
    /// </summary>
    private int maxPass;

    private ScrollRect PhotoScrollView;
    public int Space = 230;

    public Sprite UnlockedLv;

    protected override void OnCreate()
    {
        base.OnCreate();
        passInfo = DataCenter.Instance.PassData.PassInfo;
        maxPass = DataCenter.Instance.PassData.MaxPassCount;
        passItems = new List<UIPassItem>();
        PassScrollView = transform.Find("PassScrollView").GetComponent<BetterScroll>();
        Content = PassScrollView.transform.Find("Content").GetComponent<RectTransform>();

        GiftPoint1 = GetElement<GiftPoint>("PassScrollView/Content/GiftPoint1");
        GiftPoint2 = GetElement<GiftPoint>("PassScrollView/Content/GiftPoint2");
        GiftPoint3 = GetElement<GiftPoint>("PassScrollView/Content/GiftPoint3");
        // Each gift point gets an id from 1 to 3, which serves both as its DiamondAwardData key
        // and, minus one, as its index into PigAwardsTime.
        GiftPoint1.SetAward(1);
        GiftPoint2.SetAward(2);
        GiftPoint3.SetAward(3);
        GetElement<UIButton>("BackBtn").OnBindEventClick(OnBackClick);
        CurLvPoint = Content.transform.Find("CurLvPoint").GetComponent<UITweenPosition>();
        // These two templates are cloned by InitLevel, one for normal levels and one for boss
        // levels.
        LevelItem = Content.transform.Find("LevelItem00").gameObject;
        LevelBossItem = Content.transform.Find("LevelBossItem00").gameObject;
    }

    protected override void OnShow()
    {
        base.OnShow();
        SystemCaller.Instance.OnEvent("useract", "selectlevel", "1");
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans);
        ShowPanel<CommonPanel>();
        // Items are created before ChacheChildren so the scroll view caches them, and before the
        // scroll position and reward points are set.
        InitLevels();
        PassScrollView.ChacheChildren();

        SetScrollValue();
        SetPigAward();
    }

    private void SetScrollValue()
    {
        int curUnlockPass = DataCenter.Instance.PassData.curUnlockPass;

        if (itemPositions is null)
            return;
        // Scrolls so the current level's x offset becomes a fraction of the content width, e.g. an
        // item at x 1150 in content 4600 wide gives 0.25. curUnlockPass must be at least 1 and
        // within itemPositions.
        float percentx = itemPositions[curUnlockPass-1].x/Content.rect.width;
        PassScrollView.horizontalNormalizedPosition = percentx;
    }

    private void SetPigAward()
    {
        GiftPoint1.Show();
        GiftPoint2.Show();
        GiftPoint3.Show();
    }

    private void InitLevels()
    {
        Transform curLvItemTrans = null;

        int curUnLockPass = DataCenter.Instance.PassData.curUnlockPass;

        // Levels missing from passInfo are skipped and get no item; the pointer is placed only if
        // the current unlocked level produced an item.
        for (int _index = 1; _index <= maxPass; _index++)
        {
            int _lockFlag = -1;
            if (passInfo.TryGetValue(_index, out _lockFlag))
            {
                UIPassItem _item = InitLevel(_index, _lockFlag);
                if (_index == curUnLockPass)
                    curLvItemTrans = _item.transform;
            }
        }

        if (curLvItemTrans != null) SetCurLvPointAni(curLvItemTrans);
    }


    private UIPassItem InitLevel(int index, int lockFlag)
    {
        StringBuilder itemName = new StringBuilder();

        //根据关卡是否解锁，区分关卡
        int curUnLockPass = DataCenter.Instance.PassData.curUnlockPass;

        UIPassItem ret;
        // Every fifth level uses the boss template: level 10 becomes LevelBossItem10, and level 7
        // becomes LevelItem07 through the two-digit format.
        if (index % 5 == 0)
        {
            itemName.AppendFormat("LevelBossItem{0:D2}", index);
            ret = AddElement<UIPassItem>(LevelBossItem, itemName.ToString());
            ret.gameObject.SetActive(true);
        }
        else
        {
            itemName.AppendFormat("LevelItem{0:D2}", index);
            ret = AddElement<UIPassItem>(LevelItem, itemName.ToString());
        }

        ret.passId = index;
        ret.state = lockFlag;
        ret.SetPassUI();
        ret.SetPosition(itemPositions[index - 1]);
        passItems.Add(ret);

        // The locked sprite is used only when the flag is negative and lockedLv is assigned; every
        // other case, including a missing lockedLv, gets UnlockedLv.
        if (lockFlag < 0 && lockedLv != null)
        {
            ret.SetSprit(lockedLv);
        }
        else
            ret.SetSprit(UnlockedLv);
        return ret;
    }

    private void SetCurLvPointAni(Transform targetTran)
    {
        // The pointer tweens between 80 and 125 units above the item, and moving it to the last
        // sibling draws it over the items added after it.
        CurLvPoint.from = targetTran.localPosition + Vector3.up * 80;
        CurLvPoint.to = targetTran.localPosition + Vector3.up * 125;
        CurLvPoint.transform.SetAsLastSibling();
        CurLvPoint.gameObject.SetActive(true);
    }


    protected override void OnHide()
    {
        RemoveDynamicElements(true);
        SystemCaller.Instance.OnEvent("useract", "selectlevel", "2");
        HidePanel<CommonPanel>();
    }

    private void OnBackClick(GameObject go)
    {
        Hide();
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    /// <summary>
    /// Reward point whose claimable content is shown only when its level requirement is met and its
    /// cooldown since the last claim has passed.
    /// </summary>
    private class GiftPoint : UIElement
    {
        private int id;

        private bool AwardEnable;
        private UIElement Cont;
        private UIButton GiftIcon;
        private UIButton Idle;

        protected override void OnCreate()
        {
            base.OnCreate();
            Cont = GetElement<UIElement>("Cont");
            GiftIcon = GetElement<UIButton>("Cont/GiftIcon");
            Idle = GetElement<UIButton>("Cont/Idle");
            GiftIcon.OnBindEventClick(OnDiamondClick);
            Idle.OnBindEventClick(OnDiamondClick);
        }

        private void OnDiamondClick(GameObject go)
        {
            GainReward();
        }

        /// <summary>
        /// Rewards are added and stored, and the cooldown restarts, before the popup appears, so
        /// closing it without confirming leaves nothing to claim again.
        /// </summary>
        private void GainReward()
        {
            var getType = ConfigDataT<DiamondAwardData>.dataMap[id].gainType;
            var getValue = ConfigDataT<DiamondAwardData>.dataMap[id].gainValue;
            PlayerData playerData = DataCenter.Instance.PlayerData;
            playerData.AllAdd(getType, getValue);
            // Writes the updated player data back through DataCenter before the claim time is
            // stored.
            DataCenter.Instance.PlayerData = playerData;
            ResetPigRewardTime();
            var gainInfo = new Dictionary<int, int>();
            gainInfo.Add(getType, getValue);
            var openPacketData =
                new GetPropContextInfo(gainInfo, "Image/DailyPanel/", "TitleCongratulationsGet");
            ShowPanel<GetPropPanel>(openPacketData)
                .onConfirm += OnGainSucess;
        }

        private void OnGainSucess()
        {
            GiftManager.Instance.GetBeautifulGift();
        }

        private void ResetPigRewardTime()
        {
            var playerData = DataCenter.Instance.PlayerData;
            // The claim time is stored as a local time string and parsed back in ConfigState.
            // Refreshing right afterwards hides the content until the cooldown passes again.
            playerData.PigAwardsTime[id - 1] = DateTime.Now.ToString();
            DataCenter.Instance.PlayerData = playerData;

            ConfigState();
        }

        public void SetAward(int id)
        {
            this.id = id;
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Keeps the point above the level items, which InitLevels adds earlier in the panel's
            // OnShow.
            transform.SetAsLastSibling();

            ConfigState();
        }

        private void ConfigState()
        {
            AwardEnable = false;

            //奖励时间重置
            var playerData = DataCenter.Instance.PlayerData;


            int unlockPass = DataCenter.Instance.PassData.curUnlockPass;
            // The comparison is strict: with unlockLevel 5, the reward opens once curUnlockPass
            // reaches 6.
            bool isUnlocked = unlockPass > ConfigDataT<DiamondAwardData>.dataMap[id].unlockLevel;

            if (isUnlocked)
            {
                // gapTime is in hours: gapTime 4 gives 14400 seconds, and the content appears only
                // when more than that has passed since the stored claim time.
                int diamondCD = ConfigDataT<DiamondAwardData>.dataMap[id].gapTime * 3600;
                double sec = (DateTime.Now - DateTime.Parse(playerData.PigAwardsTime[id - 1])).TotalSeconds;
                if (sec > diamondCD)
                {
                    AwardEnable = true;
                }
            }

            Refresh();
        }


        private void OnEnable()
        {
            // Replays the show animation each time the object is re-enabled, once a default
            // tweener exists.
            if (DefaultTweener == null) return;
            PlayShowAnimation();
        }

        private void Refresh()
        {
            if (AwardEnable)
            {
                Cont.Show();
            }
            else
            {
                Cont.Hide();
            }
        }
    }
}
