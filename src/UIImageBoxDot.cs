/*
 * A single reward slot. OnCreate looks up its child icon, count text, claimed overlay and tip
 * panel by name and routes clicks on the slot to ButtonClick. InitInfo then fills the slot with an
 * abbreviated count, an icon sprite and the claimed state, and reads its tip from SDaysData. A
 * click shows the tip panel, and TipInfoHide hides it half a second later. ButtonFlag is shared by
 * ButtonClick, TipInfoHide and OnDisable, so at most one hide is pending at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Collections;

public class UIImageBoxDot : UIImage
{
    private const string ContentsName = "Contents";
    private const string BackImgName = "Img";
    private const string CountName = "Count";
    private const string TipImgName = "TipImg";
    private const string TipTxtName = "TipTxt";

    protected Image ContentsImg;

    protected Text Count;

    protected Transform BackImg;

    protected Text Tip;
    protected Transform TipImg;
    protected Transform TipImgx;
    protected bool ButtonFlag = false;
    protected int index = 0;
    protected bool alreadyGetFlag = false;
    protected int Contentcount;

    public int Index
    {
        get { return index; }
        set { index = value; }
    }
    public bool AlreadyGetFlag
    {
        get { return alreadyGetFlag; }
        set { alreadyGetFlag = value; }
    }
    protected override void OnCreate()
    {
        base.OnCreate();
        gameObject.SetActive(true);
        ContentsImg = transform.Find(ContentsName).GetComponent<Image>();
        Count = transform.Find(CountName).GetComponent<Text>();
        BackImg = transform.Find(BackImgName);
        TipImg = transform.Find(TipImgName);
        // The tip text lives inside the tip panel, so it is looked up under TipImg rather than
        // under the slot itself.
        Tip=TipImg.Find(TipTxtName).GetComponent<Text>();
        if (ContentsImg == null || Count == null || BackImg == null)
        {
            Debug.LogError("UIImageDot Havn't ContentsImg,Count,BackImg Name");
        }
        // Assigning onClick replaces any handler already set on this listener instead of adding to
        // it.
        EventTriggerListener.Get(this.gameObject).onClick=ButtonClick;
    }

    public virtual void AlreadyGet(bool flag)
    {
        // The flag is stored even when the overlay is missing, so AlreadyGetFlag still reports the
        // claimed state.
        AlreadyGetFlag = flag;
        if (BackImg != null)
            BackImg.gameObject.SetActive(flag);
    }
    public void BeginAnimation(float time, Vector3 fromPos, Vector3 toPos)
    {
    }

    public virtual void InitInfo(int count, string contextImg, bool flag,int _index)
    {
        Contentcount = count;
        // Thousands are shown with integer division, so the value is truncated, not rounded: 2500
        // becomes "x2k", 999 stays "x999" and 1999 becomes "x1k".
        if (Contentcount >= 1000)
        {
            Count.text = "x" + Contentcount / 1000 + "k";
        }
        else
        {
            Count.text = "x" + Contentcount.ToString();
        }
        ContentsImg.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(contextImg);
        AlreadyGet(flag);
        Index = _index;
        // Tips are keyed one above the slot index, so slot 0 reads entry 1 and its index must have
        // a matching entry in the map.
        Tip.text = ConfigDataT<SDaysData>.dataMap[_index + 1].tips;
    }
    public void ButtonClick(GameObject go)
    {
        {
            // While the tip is showing, further clicks are ignored, so only one TipInfoHide
            // coroutine runs at a time.
            if (!ButtonFlag)
            {
                ButtonFlag = true;
                TipImg.gameObject.SetActive(true);
                StartCoroutine(TipInfoHide());
            }
        }
    }
    IEnumerator TipInfoHide()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the tip stays visible
        // until time resumes or the slot is disabled.
        yield return new WaitForSeconds(0.5f);
        Logger.Log("TipInfoHide Over!");
        TipImg.gameObject.SetActive(false);
        ButtonFlag = false;
    }
    // Switching the slot off stops TipInfoHide, so its end is done here, or later clicks would
    // never show the tip again.
    void OnDisable()
    {
        TipImg.gameObject.SetActive(false);
        ButtonFlag = false;
    }
}
