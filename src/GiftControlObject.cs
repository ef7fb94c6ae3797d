using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls and timing shared by the gift panels (FirePackagePanel, FreePackagePanel,
/// FreeTwoPackagePanel). ShowTime is the running timer, showTime its length in seconds.
/// </summary>
public class GiftControlObject
{
    #region Controls
    public UIImage GiftBG;
    public UIImage BGTitle;
    public UIImage InfoDetail;
    public UIImage AdInfo;
    public UIImage PayInfo;
    public UIImage ButtonInfo;
    public UIButton SureBtn;
    public UIButton CancelBtn;
    public UIText TXTID;
    public Transform EffectTf;
    public Transform EffectTf2;
    public Transform EffectTf3;
    public Transform EffectTf_Btn;
    #endregion

    #region State
    public PackagePaymentInfo ppInfo;
    public bool SureClick;
    public Timer ShowTime;
    public float showTime = 1.5f;
    public int EffectTfID3;
    public Dictionary<int, int> propDictionary;

    private UIBoxBase mOwner;
    #endregion

    public void Init(UIBoxBase owner)
    {
        mOwner = owner;
        // A timer left from the previous showing must not close this one.
        ShowTime = null;
    }

    public void StartEffect()
    {
        SetEffectsActive(true);
    }

    public void StopEffect()
    {
        SetEffectsActive(false);
    }

    private void SetEffectsActive(bool active)
    {
        foreach (Transform tf in new Transform[] { EffectTf, EffectTf2, EffectTf3, EffectTf_Btn })
        {
            if (tf != null)
            {
                tf.gameObject.SetActive(active);
            }
        }
    }

    public int PlayGetEffect()
    {
        EffectSometing effect = MiscUIAnimationManager.Instance.PlayEffect(EffectTf3, "Prefabs/Effects/40088", Vector3.one, mOwner, true);
        return effect != null ? effect.EffectID : 0;
    }

    /// <summary>
    /// As ReBornPackPanel.InfoAndButtonControl: the price hint and the Buy/Get sprite follow the
    /// platform switches.
    /// </summary>
    public void PayInfoWithButtonControl()
    {
        if (PayInfo != null)
        {
            PayInfo.gameObject.SetActive(SystemCaller.Instance.ShowTip_Function() == 1);
        }
        if (ButtonInfo != null)
        {
            string sprite = SystemCaller.Instance.Buy_Function() == 1 ? "SkillGiftBuy" : "SkillGiftGet";
            ButtonInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + sprite));
        }
    }

    /// <summary>
    /// Called from the panels' Update. Unscaled time, because the panels stop play while open.
    /// </summary>
    public void TimeControl()
    {
        if (ShowTime != null)
        {
            ShowTime.Update(Time.unscaledDeltaTime);
        }
    }
}
