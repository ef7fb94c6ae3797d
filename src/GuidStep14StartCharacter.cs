using UnityEngine;

/// <summary>
/// Step 14: press the switch button `steps` times to reach the new role, then the role button,
/// then Begin. GuidePanel reports 14 after the switching and again at Begin.
/// </summary>
public class GuidStep14StartCharacter : GuideStepBase
{
    private UIButton mSwitchBtn;
    private UIButtonDot mUpRoleBtn;
    private UIButton mBeginBtn;
    private int mSteps;
    private int mFinished14;
    private GuidePanel mPanel;

    public GuidStep14StartCharacter(UIButton leftOrRightBtn, UIButtonDot upRoleBtn, UIButton beginBtn, int steps)
    {
        mSwitchBtn = leftOrRightBtn;
        mUpRoleBtn = upRoleBtn;
        mBeginBtn = beginBtn;
        mSteps = steps;
    }

    public override void Start(GuidePanel panel)
    {
        mPanel = panel;
        panel.StartStep14(mSwitchBtn.gameObject);
        if (mSteps <= 0)
        {
            Switched();
        }
        else
        {
            // += keeps the lobby's own handlers, so each press still steps the role.
            EventTriggerListener.Get(mSwitchBtn.gameObject).onClick += OnSwitch;
        }
    }

    public override bool IsDone(int finishedStep)
    {
        return finishedStep == 14 && ++mFinished14 >= 2;
    }

    private void OnSwitch(GameObject go)
    {
        if (--mSteps > 0)
        {
            return;
        }
        EventTriggerListener.Get(go).onClick -= OnSwitch;
        Switched();
    }

    private void Switched()
    {
        mPanel.Step14Switched(mSwitchBtn.gameObject, mUpRoleBtn.gameObject);
        EventTriggerListener.Get(mUpRoleBtn.gameObject).onClick += OnUpRole;
    }

    private void OnUpRole(GameObject go)
    {
        EventTriggerListener.Get(go).onClick -= OnUpRole;
        mPanel.Step14UseRoleFinished(mUpRoleBtn.gameObject, mBeginBtn.gameObject);
        EventTriggerListener.Get(mBeginBtn.gameObject).onClick += OnBegin;
    }

    private void OnBegin(GameObject go)
    {
        EventTriggerListener.Get(go).onClick -= OnBegin;
        mPanel.Step14Finished(mBeginBtn.gameObject);
    }
}
