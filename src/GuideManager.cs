/// <summary>
/// Tutorial progress. Not a MonoBehaviour, so GuidePanel can read Instance in a field initializer.
/// </summary>
public class GuideManager : SingletonNoMono<GuideManager>
{
    private GuideStepBase mCurStep;

    public void StartGuide(GuideStepBase step)
    {
        // A step started over an unfinished one (the lobby shown again) gets the button back first.
        if (mCurStep != null) mCurStep.GiveBackClick(false);
        // Set before Start, because a step may finish inside Start.
        mCurStep = step;
        GuidePanel panel = UIManager.Instance.ShowPanel<GuidePanel>();
        step.Start(panel);
    }

    public void FinishGuide(int step)
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        if (!data.FinishedGuides.Contains(step))
        {
            data.FinishedGuides.Add(step);
            // The last step of a group (2-10, 11-13, 14-17, 18-20) opens the next group.
            int nextGroup = step == 10 ? 2 : step == 13 ? 3 : step == 17 ? 4 : step == 20 ? 5 : 0;
            if (nextGroup != 0)
            {
                data.GuideGroup[nextGroup] = 1;
            }
            DataCenter.Instance.PlayerData = data;
        }

        if (mCurStep != null && mCurStep.IsDone(step))
        {
            mCurStep = null;
            UIManager.Instance.HidePanel<GuidePanel>();
        }
    }
}
