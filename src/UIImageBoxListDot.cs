/*
 * A slot that shows up to three reward icons with counts instead of one. base.OnCreate runs first,
 * so the tip panel and click handling are set up as in UIImageBoxDot. Its own private fields have
 * the same names as the base ones and hide them, so the base's InitInfo and AlreadyGet do not
 * touch these objects. InitInfo ignores the count it is given and always reads the reward list of
 * SDaysData entry 7. It does not set the tip text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIImageBoxListDot : UIImageBoxDot
{
    private const string ContentsName = "Contents";
    private const string CountName = "Count";
    private const string ContentsName2 = "Contents2";
    private const string CountName2 = "Count2";
    private const string ContentsName3 = "Contents3";
    private const string CountName3 = "Count3";
    private const string BackImgName = "Img";

    private Image ContentsImg;

    private Text Count;

    private Image ContentsImg2;

    private Text Count2;

    private Image ContentsImg3;

    private Text Count3;

    private Transform BackImg;

    /// <summary>
    /// Slots are added in the order Contents, Contents2, Contents3, so list position n matches the
    /// nth reward filled in by InitInfo.
    /// </summary>
    private List<Image> ContextImg = new List<Image>();
    private List<Text> ContextCount = new List<Text>();

    protected override void OnCreate()
    {
        base.OnCreate();
        ContentsImg = transform.Find(ContentsName).GetComponent<Image>();
        Count = transform.Find(CountName).GetComponent<Text>();
        ContextImg.Add(ContentsImg);
        ContextCount.Add(Count);

        ContentsImg2 = transform.Find(ContentsName2).GetComponent<Image>();
        Count2 = transform.Find(CountName2).GetComponent<Text>();
        ContextImg.Add(ContentsImg2);
        ContextCount.Add(Count2);

        ContentsImg3 = transform.Find(ContentsName3).GetComponent<Image>();
        Count3 = transform.Find(CountName3).GetComponent<Text>();
        ContextImg.Add(ContentsImg3);
        ContextCount.Add(Count3);

        BackImg = transform.Find(BackImgName);
    }

    /// <summary>
    /// Overridden so the overlay used is this class's own BackImg rather than the hidden base
    /// field.
    /// </summary>
    public override void AlreadyGet(bool flag)
    {
        AlreadyGetFlag = flag;
        if (BackImg != null)
            BackImg.gameObject.SetActive(flag);
    }

    public override void InitInfo(int count, string pathImg, bool flag,int _index)
    {
        // Slots are filled in the dictionary's enumeration order. If entry 7 has fewer than three
        // rewards, the remaining slots keep whatever they showed before.
        Dictionary<int, int> reward = ConfigDataT<SDaysData>.dataMap[7].reward;
        int slot = 0;
        foreach (KeyValuePair<int, int> pair in reward)
        {
            // The sprite path is the prefix plus the prop id, for example a prefix of
            // "Image/Daily/" and key 101 give "Image/Daily/101".
            ContextImg[slot].overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(pathImg + pair.Key.ToString());
            if (pair.Value >= 1000)
            {
                ContextCount[slot].text = "x" + pair.Value / 1000 + "k";
            }
            else
            {
                ContextCount[slot].text = "x" + pair.Value.ToString();
            }
            slot++;
            // Stops after three rewards because there are only three slots; any further rewards
            // are not shown.
            if (slot == 3) break;
        }

        AlreadyGet(flag);
        Index = _index;
    }
}
