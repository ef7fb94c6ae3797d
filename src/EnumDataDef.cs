namespace EnumDataDef
{
    public enum AnimState { Normal, Jump, Drop1, Drop2, FlyDrop, Dash, SkillState, Attack1, Attack2, Attack3, Attack1Back, Attack2Back, Behit }

    public enum AudioType { Sound, BgMusic }

    public enum EUI_TYPE { Normal, Popup }

    public enum EndlessTaskType { Jump, DoubleJump, MagnetCnt, SprintCnt, ObDestroy }

    public enum GameOtherInfo { BarInfo, DestroyOb, ModeBarInfo, Magnet, PropInfo, RoleAppear, TaskInfo }

    /// <summary>
    /// The free gifts run Bronze, Silver, Gold, UnFree; each prop gift moves on to its second gift.
    /// </summary>
    public enum GiftState { PassWinBronzeGift, PassWinSilverGift, PassWinGoldGift, PassWinUnFreeGift, SecondPassPropGift, ThirdPassPropGift, FourthPassPropGift, ThirdPassSecondPropGift, SecondPassSecondPropGift, FourthPassSecondPropGift }

    public enum ShopPage { Gift }

    public enum TipType { Activity, Confirm, ConfirmCancle }
}
