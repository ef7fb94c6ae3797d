/// <summary>
/// Step 11: points at the lobby's role button.
/// </summary>
public class GuidStep11StartCharacter : GuideStepBase
{
    private UIButtonDot mUpRoleBtn;

    public GuidStep11StartCharacter(UIButtonDot upRoleBtn)
    {
        mUpRoleBtn = upRoleBtn;
    }

    public override void Start(GuidePanel panel)
    {
        // The lobby's handler is kept before StartStep11 because GuidePanel then replaces it.
        // DoneByPress on step 11 restores that handler and runs it once.
        KeepClick(mUpRoleBtn.gameObject);
        panel.StartStep11(mUpRoleBtn.gameObject);
    }

    public override bool IsDone(int finishedStep)
    {
        return DoneByPress(11, finishedStep);
    }
}
