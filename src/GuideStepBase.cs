/// <summary>
/// One guided step started through GuideManager.StartGuide; IsDone is told every finished step.
/// </summary>
public abstract class GuideStepBase
{
    public abstract void Start(GuidePanel panel);

    public abstract bool IsDone(int finishedStep);
}
