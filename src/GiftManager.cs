/*
 * Gift progress lives in the saved PlayerData. Each step method writes the next GiftState back,
 * then opens a gift panel whose PackagePaymentInfo carries only a Shopdata row id. Role gifts walk
 * the Shopdata rows in ascending id order and match their getItem keys against RoleData rows and
 * the player's unlocked roles.
 */
using System.Collections.Generic;
using EnumDataDef;

/// <summary>
/// Which gift the player is offered next. The gift state is saved with the player.
/// </summary>
public class GiftManager : MonoSingleton<GiftManager>
{
    #region Gift state
    public GiftState giftState
    {
        get { return DataCenter.Instance.PlayerData.GiftState; }
    }

    public void ChangeGiftState(GiftState state)
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        data.GiftState = state;
        DataCenter.Instance.PlayerData = data;
    }

    // Each prop gift moves on to its second, paid gift.
    public void SecondPassPropSecondGift()
    {
        // The state is written before the panel opens, so anything that reads giftState while the
        // panel shows already sees the paid-gift step.
        ChangeGiftState(GiftState.SecondPassSecondPropGift);
        ShowGift<FirePackagePanel>(82);
    }

    public void ThirdPassSecondPropGift()
    {
        ChangeGiftState(GiftState.ThirdPassSecondPropGift);
        ShowGift<FirePackagePanel>(81);
    }

    public void FourthPassPropSecondGift()
    {
        ChangeGiftState(GiftState.FourthPassSecondPropGift);
        ShowGift<FirePackagePanel>(83);
    }

    /// <summary>
    /// The free gift of the current Bronze/Silver/Gold step; nothing in any other state.
    /// </summary>
    public void GetBeautifulGift()
    {
        // Any other state opens nothing and leaves the state unchanged, so this method never
        // advances the gift state.
        switch (giftState)
        {
            case GiftState.PassWinBronzeGift:
                ShowGift<FreePackagePanel>(86);
                break;
            case GiftState.PassWinSilverGift:
                ShowGift<FreePackagePanel>(87);
                break;
            case GiftState.PassWinGoldGift:
                ShowGift<FreePackagePanel>(88);
                break;
        }
    }

    public void GetThirdPassFirstWinGift()
    {
        ChangeGiftState(GiftState.ThirdPassPropGift);
        ShowGift<FreeTwoPackagePanel>(89);
    }
    #endregion

    #region Role gifts
    /// <summary>
    /// The lowest shop row that holds a role the player has not unlocked, else 0.
    /// </summary>
    public int GetGiftType()
    {
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        foreach (int shopId in SortedShopIds())
        {
            // Rows without getItem are skipped. The first row in ascending id order that holds a
            // locked role wins; for example, rows 3 and 7 both holding locked roles give 3.
            Dictionary<int, int> items = ConfigDataT<Shopdata>.dataMap[shopId].getItem;
            if (items == null)
            {
                continue;
            }
            foreach (int id in items.Keys)
            {
                // Item ids that are not RoleData rows, such as currencies, never count toward a
                // role gift.
                if (ConfigDataT<RoleData>.dataMap.ContainsKey(id) && !roles.CheckRoleUnlock(id))
                {
                    return shopId;
                }
            }
        }
        return 0;
    }

    public bool IsOpenGiftUIAfterReborn()
    {
        return GetGiftType() != 0;
    }

    public void OpenSignleCharaGiftUI(int roleId)
    {
        foreach (int shopId in SortedShopIds())
        {
            Dictionary<int, int> items = ConfigDataT<Shopdata>.dataMap[shopId].getItem;
            // A role listed in several rows opens the lowest row, and a role listed in none opens
            // no panel.
            if (items != null && items.ContainsKey(roleId))
            {
                ShowGift<RolePackagePanel>(shopId);
                return;
            }
        }
    }

    public void DiamondAndGiftUnEnough()
    {
        UIManager.Instance.ShowPanel<ShopPanel>(ShopPage.Gift);
    }
    #endregion

    private static List<int> SortedShopIds()
    {
        // Dictionary key order is not defined, so the ids are copied and sorted to make the
        // lowest-first scans repeatable.
        List<int> ids = new List<int>(ConfigDataT<Shopdata>.dataMap.Keys);
        ids.Sort();
        return ids;
    }

    private static void ShowGift<T>(int shopId) where T : UIBoxBase
    {
        // Only ShopID is set; payAction and JumpFlag keep their defaults.
        UIManager.Instance.ShowPanel<T>(new PackagePaymentInfo { ShopID = shopId });
    }
}
