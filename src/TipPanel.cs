using UnityEngine;

/// <summary>
/// Message box with a confirm button and, for ConfirmCancle, a cancel button. The opener sets
/// OnTipConfirm after ShowPanel returns.
/// </summary>
public class TipPanel : UIBoxBase
{
    public EventTriggerListener.VoidDelegate OnTipConfirm;

    private UIText Info;
    private UIButton CancelBtn;

    protected override void OnCreate()
    {
        base.OnCreate();
        Info = GetElement<UIText>("Info");
        GetElement<UIButton>("ConfirmBtn").OnBindEventClick(ButtonClick);
        CancelBtn = GetElement<UIButton>("CancelBtn");
        CancelBtn.OnBindEventClick(ButtonClick);
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        TipData tip = data as TipData;
        if (tip == null)
        {
            return;
        }
        Info.SetText(tip.Text);
        CancelBtn.gameObject.SetActive(tip.Type == EnumDataDef.TipType.ConfirmCancle);
        // A handler left from an earlier tip must not run for this one.
        OnTipConfirm = null;
    }

    private void ButtonClick(GameObject go)
    {
        // Captured before hiding: the handler may open this panel again and set a new one.
        EventTriggerListener.VoidDelegate confirm = OnTipConfirm;
        OnTipConfirm = null;
        Hide();
        if (go.name.Equals("ConfirmBtn") && confirm != null)
        {
            confirm(go);
        }
    }
}
