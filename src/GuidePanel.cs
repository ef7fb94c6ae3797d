/*
 * Runs a numbered tutorial as an overlay, where each public step method sets up one stage and
 * reports it done through GuideManager.FinishGuide with the step's number. A typical step darkens
 * the screen with Mask, shows a tip image, and lifts the target button above the mask with
 * PopUpButton. It then places a pointing-finger copy on that button and subscribes a handler that
 * reports the step. Some steps end inside those handlers, while others (5, 12, 14) end only when
 * outside code calls their follow-up methods. Lifted buttons are tracked in PopedButtons so
 * UnPopAllButton and ClearButtonCache can return them to normal sorting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuidePanel : UIBoxBase
{
    /// <summary>
    /// Every button passed to PopUpButton, with no duplicates; UnPopButton alone does not remove
    /// entries, so a button stays listed until ClearButtonCache empties the list.
    /// </summary>
    List<GameObject> PopedButtons;
    /// <summary>
    /// Captured when the panel component is constructed; every step reports through this reference.
    /// </summary>
    GuideManager guideManager = GuideManager.Instance;

    /// <summary>
    /// Kept in fields because steps after the one that receives them drop and re-lift them again.
    /// </summary>
    GameObject AtkBtn;
    GameObject JumpBtn;
    UnityEngine.UI.Image Mask;

    UIImage TeacherImg;
    UIImage PointFinger;
    UIImage Img01;
    UIImage Img02;
    UIImage Img03;
    UIImage Img04_1;
    UIImage Img04_2;
    UIImage Img05;
    UIImage Img06;
    UIImage Img07;
    /// <summary>
    /// All ten tip images, held only so OnShow can hide them in one loop.
    /// </summary>
    List<UIImage> tipImgs;

    protected override void OnCreate()
    {
        base.OnCreate();
        NeedBlackBG = false;

        PopedButtons = new List<GameObject>();
        tipImgs = new List<UIImage>();

        // Looked up as a direct child named "Mask"; if it is absent, Find returns null and this
        // line throws.
        Mask = transform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
        TeacherImg = GetElement<UIImage>("TeacherImg");
        PointFinger = GetElement<UIImage>("PointFinger");
        Img01 = GetElement<UIImage>("Img01");
        Img02 = GetElement<UIImage>("Img02");
        Img03 = GetElement<UIImage>("Img03");
        Img04_1 = GetElement<UIImage>("Img04_1");
        Img04_2 = GetElement<UIImage>("Img04_2");
        Img05 = GetElement<UIImage>("Img05");
        Img06 = GetElement<UIImage>("Img06");
        Img07 = GetElement<UIImage>("Img07");

        tipImgs.Add(TeacherImg);
        tipImgs.Add(PointFinger);
        tipImgs.Add(Img01);
        tipImgs.Add(Img02);
        tipImgs.Add(Img03);
        tipImgs.Add(Img04_1);
        tipImgs.Add(Img04_2);
        tipImgs.Add(Img05);
        tipImgs.Add(Img06);
        tipImgs.Add(Img07);
    }
    protected override void OnShow()
    {
        base.OnShow();
        // Each showing starts with a clear mask and no tips, so every step turns on only what it
        // needs.
        SetMaskVisible(false);
        for(int i = 0; i < tipImgs.Count; i++)
        {
            tipImgs[i].Hide();
        }
    }
    void SetMaskVisible(bool visible)
    {
        if (visible)
        {
            Mask.color = new Color(0, 0, 0, 0.7f);
        }
        else
        {
            Mask.color = new Color(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// A nested Canvas with overrideSorting draws on its own sorting layer and order instead of its
    /// parent's, so order 5 on "Modal" puts the button over the mask. A nested Canvas also needs
    /// its own GraphicRaycaster, or the lifted button stops receiving clicks. Repeated calls reuse
    /// the existing components and list entry.
    /// </summary>
    void PopUpButton(GameObject btn)
    {
        if (!PopedButtons.Contains(btn))
        {
            PopedButtons.Add(btn);
        }

        var canvas = btn.GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = btn.AddComponent<Canvas>();
        }
        canvas.overrideSorting = true;
        canvas.sortingLayerName = "Modal";
        canvas.sortingOrder = 5;

        if (btn.GetComponent<UnityEngine.UI.GraphicRaycaster>() == null)
        {
            btn.AddComponent<UnityEngine.UI.GraphicRaycaster>();
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so both components still exist while the button
    /// is toggled off and on below; that toggle re-runs the button's OnDisable and OnEnable.
    /// </summary>
    void UnPopButton(GameObject btn)
    {
        var canvas = btn.GetComponent<Canvas>();
        var raycaster = btn.GetComponent<UnityEngine.UI.GraphicRaycaster>();
        if (raycaster != null)
        {
            Destroy(raycaster);
        }
        if (canvas != null)
        {
            Destroy(canvas);
        }
        btn.SetActive(false);
        btn.SetActive(true);
    }
    /// <summary>
    /// Keeps the Canvas and raycaster and only stops override sorting, so a later PopUpButton on
    /// the same button re-enables it and sets the layer and order again.
    /// </summary>
    void UnPopButtonNoDestroy(GameObject btn)
    {
        var canvas = btn.GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.overrideSorting = false;
        }
        btn.SetActive(false);
        btn.SetActive(true);
    }

    public void SetPointPosition(Transform trans)
    {
        // Each call makes a new finger copy parented to the target, in place of the last step's;
        // OnHide and the step ends remove it via RemoveDynamicElements.
        RemoveDynamicElements(true);
        UIImage element = this.AddElement<UIImage>(PointFinger.gameObject, "tempPoint");
        element.Show();
        // Passing false keeps the copy's local values, which the next two lines then reset so the
        // finger sits exactly on the target's pivot.
        element.transform.SetParent(trans, false);
        element.transform.localPosition = Vector3.zero;
        element.transform.localRotation = Quaternion.identity;
    }
    protected override void OnHide()
    {
        RemoveDynamicElements(true);
    }
    /// <summary>
    /// Leaves the list intact, so buttons restored here are restored again by a later
    /// ClearButtonCache.
    /// </summary>
    public void UnPopAllButton()
    {
        for(int i = 0; i < PopedButtons.Count; i++)
        {
            UnPopButton(PopedButtons[i]);
        }
    }
    public void ClearButtonCache()
    {
        UnPopAllButton();
        for(int i = 0; i < PopedButtons.Count; i++)
        {
            PopedButtons[i] = null;
        }
        PopedButtons.Clear();
    }

    public void StartStep2()
    {
        // 第二步，曲夜指引游戏
        TeacherImg.Show();
        Img01.Show();
        // Started by name so EndStep2 can stop it by the same name.
        StartCoroutine("WaitEndStep2");
    }
    IEnumerator WaitEndStep2()
    {
        // Step 2 needs no input and ends 3 seconds later; EndStep2 leaves TeacherImg and Img01
        // shown.
        yield return new WaitForSeconds(3);
        EndStep2();
    }
    void EndStep2()
    {
        guideManager.FinishGuide(2);
        StopCoroutine("WaitEndStep2");
    }

    public void StartStep3(GameObject btn)
    {
        // 指导攻击
        Img02.Show();
        SetMaskVisible(true);
        AtkBtn = btn;
        PopUpButton(AtkBtn);
        SetPointPosition(AtkBtn.transform);
        // Step 3 completes on pointer-down rather than click, and += keeps the attack button's own
        // handlers.
        EventTriggerListener.Get(AtkBtn.gameObject).onDown += OnClickAtk;
    }
    void OnClickAtk(GameObject go)
    {
        guideManager.FinishGuide(3);
        // Removed after the first press so later attacks do not report step 3 again.
        EventTriggerListener.Get(AtkBtn.gameObject).onDown -= OnClickAtk;
    }

    public void StartStep4(GameObject btn)
    {
        // 指导按住跳
        SetMaskVisible(true);
        Img03.Show();
        JumpBtn = btn;
        // Needs StartStep3 to have set AtkBtn, because GetComponent on a null AtkBtn throws.
        UnPopButton(AtkBtn);
        PopUpButton(JumpBtn);
        SetPointPosition(JumpBtn.transform);
        // Uses += beside the jump button's own handler; the handler removes itself to report step
        // 4 once.
        EventTriggerListener.Get(JumpBtn.gameObject).onDown += OnClickJump;
    }
    void OnClickJump(GameObject go)
    {
        guideManager.FinishGuide(4);
        EventTriggerListener.Get(JumpBtn.gameObject).onDown -= OnClickJump;
        // After the jump press both the attack and jump buttons sit above the mask.
        PopUpButton(AtkBtn);

    }

    /// <summary>
    /// The parameter shadows the JumpBtn field, so the button passed in is lifted, not the stored
    /// one. Step 5 runs through StartStep5, Step5DoubleJump and End5Step, all called from outside.
    /// </summary>
    public void StartStep5(GameObject JumpBtn)
    {
        SetMaskVisible(true);
        Img04_1.Show();
        SetPointPosition(JumpBtn.transform);
        UnPopButton(AtkBtn);
        PopUpButton(JumpBtn);
    }


    public void Step5DoubleJump(GameObject JumpBtn)
    {
        SetMaskVisible(true);
        Img04_1.Hide();
        Img04_2.Show();
        SetPointPosition(JumpBtn.transform);
        UnPopButton(AtkBtn);
        PopUpButton(JumpBtn);
    }

    /// <summary>
    /// Leaves the jump button lifted; only the mask, tip and finger are cleared.
    /// </summary>
    public void End5Step()
    {
        SetMaskVisible(false);
        Img04_2.Hide();
        PopUpButton(AtkBtn);
        guideManager.FinishGuide(5);
        RemoveDynamicElements(true);
    }

    public void StartStep6(GameObject nextBtn)
    {
        SetMaskVisible(true);
        // Drops the attack and jump buttons from earlier steps before lifting nextBtn.
        UnPopAllButton();
        PopUpButton(nextBtn);
        SetPointPosition(nextBtn.transform);
        // Plain assignment replaces any onClick handlers already on this listener, unlike the +=
        // used in steps 3, 4 and 19; the -= in the handler then leaves it empty.
        EventTriggerListener.Get(nextBtn.gameObject).onClick = OnClickNext;
    }

    void OnClickNext(GameObject go)
    {
        guideManager.FinishGuide(6);
        EventTriggerListener.Get(go).onClick -= OnClickNext;
        // Restores every lifted button and forgets them, so later steps start from an empty list.
        ClearButtonCache();
    }

    /// <summary>
    /// Step 7 has no UI and reports as soon as it is called.
    /// </summary>
    public void StartStep7()
    {
        guideManager.FinishGuide(7);
    }

    public void StartStep8(GameObject startBtn)
    {
        SetMaskVisible(true);
        PopUpButton(startBtn);
        SetPointPosition(startBtn.transform);
        EventTriggerListener.Get(startBtn.gameObject).onClick = OnClickStartPass;
    }

    void OnClickStartPass(GameObject go)
    {
        guideManager.FinishGuide(8);
        EventTriggerListener.Get(go).onClick -= OnClickStartPass;
        ClearButtonCache();
    }

    /// <summary>
    /// Leaves the mask in whatever state the last step or OnShow set.
    /// </summary>
    public void StartStep9(GameObject closeBtn)
    {
        PopUpButton(closeBtn);
        SetPointPosition(closeBtn.transform);
        EventTriggerListener.Get(closeBtn).onClick = OnClickSecondPassClose;
    }

    void OnClickSecondPassClose(GameObject go)
    {
        guideManager.FinishGuide(9);
        EventTriggerListener.Get(go).onClick -= OnClickSecondPassClose;
        ClearButtonCache();
    }
    public void StartStep10(GameObject SingBtn)
    {
        PopUpButton(SingBtn);
        SetPointPosition(SingBtn.transform);
        EventTriggerListener.Get(SingBtn).onClick = OnClickSign;
    }

    void OnClickSign(GameObject go)
    {
        // The button stays in PopedButtons until a later ClearButtonCache.
        UnPopButton(go);
        guideManager.FinishGuide(10);
        EventTriggerListener.Get(go).onClick -= OnClickSign;
    }

    public void StartStep11(GameObject CharaBtn)
    {
        SetMaskVisible(true);
        PopUpButton(CharaBtn);
        SetPointPosition(CharaBtn.transform);
        EventTriggerListener.Get(CharaBtn).onClick = OnClickChara;
    }

    void OnClickChara(GameObject go)
    {
        UnPopButton(go);
        guideManager.FinishGuide(11);
        EventTriggerListener.Get(go).onClick -= OnClickChara;
    }

    /// <summary>
    /// No handler is attached; the step ends only when EndStep12 is called with the same button.
    /// </summary>
    public void StartStep12(GameObject GrowBtn)
    {
        SetMaskVisible(true);
        Img05.Show();
        PopUpButton(GrowBtn);
        SetPointPosition(GrowBtn.transform);
    }

    public void EndStep12(GameObject GrowBtn)
    {
        UnPopButtonNoDestroy(GrowBtn);
        Img05.Hide();
        RemoveDynamicElements(true);
        guideManager.FinishGuide(12);
    }

    public void StartStep13(GameObject closeBtn)
    {
        PopUpButton(closeBtn);
        SetPointPosition(closeBtn.transform);
        EventTriggerListener.Get(closeBtn).onClick = OnClickThirdPassClose;
    }

    void OnClickThirdPassClose(GameObject go)
    {
        guideManager.FinishGuide(13);
        EventTriggerListener.Get(go).onClick -= OnClickThirdPassClose;
        ClearButtonCache();
    }

    /// <summary>
    /// Finished by three outside calls in order: Step14Switched, Step14UseRoleFinished, then
    /// Step14Finished. Both Step14Switched and Step14Finished report 14, so FinishGuide(14) runs
    /// twice.
    /// </summary>
    public void StartStep14(GameObject Switch)
    {
        SetMaskVisible(true);
        PopUpButton(Switch);
        SetPointPosition(Switch.transform);
    }

    public void Step14Switched(GameObject go, GameObject useRoleBtn)
    {
        UnPopButton(go);
        PopUpButton(useRoleBtn);
        Img06.Show();
        SetPointPosition(useRoleBtn.transform);
        guideManager.FinishGuide(14);
    }

    public void Step14UseRoleFinished(GameObject useRoleBtn, GameObject startGameBtn)
    {
        UnPopButton(useRoleBtn);
        Img06.Hide();
        PopUpButton(startGameBtn);
        SetPointPosition(startGameBtn.transform);
    }

    public void Step14Finished(GameObject startGameBtn)
    {
        UnPopButton(startGameBtn);
        guideManager.FinishGuide(14);
    }

    /// <summary>
    /// Step 15 reports as soon as it is called.
    /// </summary>
    public void StartStep15()
    {
        guideManager.FinishGuide(15);
    }

    public void StartStep16(GameObject startBtn)
    {
        SetMaskVisible(true);
        PopUpButton(startBtn);
        SetPointPosition(startBtn.transform);
        EventTriggerListener.Get(startBtn.gameObject).onClick = OnClickStartPass4;
    }

    void OnClickStartPass4(GameObject go)
    {
        guideManager.FinishGuide(16);
        EventTriggerListener.Get(go).onClick -= OnClickStartPass4;
        ClearButtonCache();
    }

    public void StartStep17(GameObject closeBtn)
    {
        PopUpButton(closeBtn);
        SetPointPosition(closeBtn.transform);
        EventTriggerListener.Get(closeBtn).onClick = OnClick4thPassClose;
    }

    void OnClick4thPassClose(GameObject go)
    {
        guideManager.FinishGuide(17);
        EventTriggerListener.Get(go).onClick -= OnClick4thPassClose;
        ClearButtonCache();
    }

    public void StartStep18(GameObject PetBtn)
    {
        SetMaskVisible(true);
        PopUpButton(PetBtn);
        SetPointPosition(PetBtn.transform);
        EventTriggerListener.Get(PetBtn).onClick = OnClickPet;
    }

    void OnClickPet(GameObject go)
    {
        UnPopButton(go);
        guideManager.FinishGuide(18);
        EventTriggerListener.Get(go).onClick -= OnClickPet;
    }

    public void StartStep19(GameObject FoodBtn)
    {
        SetMaskVisible(true);
        PopUpButton(FoodBtn);
        SetPointPosition(FoodBtn.transform);
        // += keeps the food button's existing click handlers alongside this one.
        EventTriggerListener.Get(FoodBtn).onClick += OnClickGrowPet;
    }

    void OnClickGrowPet(GameObject go)
    {
        UnPopButtonNoDestroy(go);
        guideManager.FinishGuide(19);
        EventTriggerListener.Get(go).onClick -= OnClickGrowPet;
    }

    public void StartStep20(GameObject closeBtn)
    {
        PopUpButton(closeBtn);
        SetPointPosition(closeBtn.transform);
        EventTriggerListener.Get(closeBtn).onClick = OnClick5thPassClose;
    }

    void OnClick5thPassClose(GameObject go)
    {
        guideManager.FinishGuide(20);
        EventTriggerListener.Get(go).onClick -= OnClick5thPassClose;
        ClearButtonCache();
    }

}
