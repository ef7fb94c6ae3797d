/*
 * Drives pet food rows, reward rows and sign-in day slots through the UI and checks both what they
 * display and what clicking them changes. Each test starts from the fresh save that GameTest
 * boots, so balances such as 2000 of prop 10041 are a new player's.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pet food rows, reward rows and sign-in day slots.
/// </summary>
public class ElementTests : GameTest
{
    static string TextOf(Transform t, string path) => t.Find(path).GetComponent<Text>().text;

    [Fact]
    public void PetFoodRowsShowTheirCostAndFeedThePet()
    {
        PetPanel panel = Show<PetPanel>();
        Transform cookie = panel.transform.Find("FoodList/PetFood51001");
        Transform token = panel.transform.Find("FoodList/PetFood51003");
        Assert.Equal("经验+50", TextOf(cookie, "Effect"));
        Assert.Equal("      100", TextOf(cookie, "CostValue"));
        Assert.True(cookie.Find("CostType").gameObject.activeSelf);
        Assert.Equal("Image/PetPanel/51001", cookie.Find("FoodBtn").GetComponent<Image>().sprite.name);
        Assert.Equal("等级+1", TextOf(token, "Effect"));
        Assert.Equal("库存：  0", TextOf(token, "CostValue"));

        Engine.Click(cookie.Find("FoodBtn").gameObject);
        // The cookie's cost comes off the balance, 2000 minus 100 leaving 1900, and pet 50002
        // gains the 50 experience its row shows.
        Assert.Equal(1900, Player.GetProp(10041));
        Assert.Equal(50, DataCenter.Instance.PetDataHandle.PetExpDic[50002]);

        PlayerData data = Player;
        // The test stocks two of item 51003; one click uses one, raises the pet state to 2 and
        // leaves the row showing a stock of 1.
        data.AllAdd(51003, 2);
        DataCenter.Instance.PlayerData = data;
        Engine.Click(token.Find("FoodBtn").gameObject);
        Assert.Equal(2, DataCenter.Instance.PetDataHandle.PetStateDic[50002]);
        Assert.Equal("库存：  1", TextOf(token, "CostValue"));

        // The second click uses the last item (state 3); the third finds no stock, opens the
        // TipPanel and leaves the state at 3.
        Engine.Click(token.Find("FoodBtn").gameObject);
        Engine.Click(token.Find("FoodBtn").gameObject);
        Assert.True(IsShown<TipPanel>());
        Assert.Equal(3, DataCenter.Instance.PetDataHandle.PetStateDic[50002]);
    }

    [Fact]
    public void RewardRowsShowIconCountTipAndEffect()
    {
        Show<GetPropPanel>(new GetPropContextInfo(new Dictionary<int, int> { { 10041, 500 }, { 10042, 5 } }, "Image/DailyPanel/", "TitleCongratulationsGet"));
        Transform row = Find("GetPropPanel/List/Item0").transform;
        Assert.Equal("x500", TextOf(row, "Text"));
        Assert.Equal("金币", TextOf(row, "Img/ImgText"));
        // The icon path is the prefix passed to the panel plus the prop id.
        Assert.Equal("Image/DailyPanel/10041", row.Find("conImg").GetComponent<Image>().overrideSprite.name);
        Assert.Equal("x5", TextOf(Find("GetPropPanel/List/Item1").transform, "Text"));
        // The effect is reported only once a frame has run.
        Engine.Frame();
        Assert.True(Saw("[fx] 40088 play"));
        Assert.NotNull(row.Find("Effect/40088"));
    }

    [Fact]
    public void DaySlotsCountClaimAndTip()
    {
        UIImageBoxDot slot = Element<UIImageBoxDot>("DaySlot");
        slot.InitInfo(1500, "Image/CommonIcon/10041", true, 0);
        // Counts from 1000 up are shortened, so 1500 shows as x1k, while 999 stays whole; the flag
        // toggles Img, and day index 0 is shown as day 1 in the tip.
        Assert.Equal("x1k", TextOf(slot.transform, "Count"));
        Assert.True(slot.transform.Find("Img").gameObject.activeSelf);
        Assert.Equal("第1天奖励", TextOf(slot.transform, "TipImg/TipTxt"));
        slot.InitInfo(999, "Image/CommonIcon/10041", false, 1);
        Assert.Equal("x999", TextOf(slot.transform, "Count"));
        Assert.False(slot.transform.Find("Img").gameObject.activeSelf);

        Engine.Click(slot.gameObject);
        Assert.True(slot.transform.Find("TipImg").gameObject.activeSelf);
        // The tip hides itself again within 0.6 seconds of run time.
        Engine.Run(0.6f);
        Assert.False(slot.transform.Find("TipImg").gameObject.activeSelf);

        UIImageBoxListDot list = Element<UIImageBoxListDot>("DaySlotList");
        list.InitInfo(0, "Image/CommonIcon/", true, 6);
        Assert.Equal("x1k", TextOf(list.transform, "Count"));
        Assert.Equal("x50", TextOf(list.transform, "Count2"));
        Assert.Equal("x1", TextOf(list.transform, "Count3"));
        Assert.Equal("Image/CommonIcon/10042", list.transform.Find("Contents2").GetComponent<Image>().overrideSprite.name);
        Assert.True(list.transform.Find("Img").gameObject.activeSelf);
    }
}
