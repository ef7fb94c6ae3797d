/// <summary>
/// Step 18: points at the lobby's pet button.
/// </summary>
public class GuidStep18StartPet : GuideStepBase
{
    private UIButton mPetBtn;

    public GuidStep18StartPet(UIButton petBtn)
    {
        mPetBtn = petBtn;
    }

    public override void Start(GuidePanel panel)
    {
        // Must come before StartStep18, because GuidePanel replaces the button's handler; kept
        // afterwards, it would keep the panel's.
        KeepClick(mPetBtn.gameObject);
        panel.StartStep18(mPetBtn.gameObject);
    }

    public override bool IsDone(int finishedStep)
    {
        // When step 18 is reported, the pet button's own handler comes back and runs once.
        return DoneByPress(18, finishedStep);
    }
}
