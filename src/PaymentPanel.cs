/*
 * Purchase dialog that pauses the game scene while shown and resumes it when hidden; its close
 * button just hides it.
 */
using EnumDataDef;
using UnityEngine;

public class PaymentPanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("CloseBtn").OnBindEventClick(go => Hide());
    }

    protected override void OnShow()
    {
        base.OnShow();

        GameSceneManager.Instance.GameStop();
    }

    protected override void OnHide()
    {
        base.OnHide();
        GameSceneManager.Instance.GameContinue();
    }
}
