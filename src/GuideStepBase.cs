using UnityEngine;

/// <summary>
/// One guided step started through GuideManager.StartGuide; IsDone is told every finished step.
/// </summary>
public abstract class GuideStepBase
{
    private GameObject mGuidedButton;
    private EventTriggerListener.VoidDelegate mKeptClick;

    public abstract void Start(GuidePanel panel);

    public abstract bool IsDone(int finishedStep);

    /// <summary>
    /// GuidePanel replaces the guided button's click handler with its own; the button's handler
    /// is kept before the step starts.
    /// </summary>
    protected void KeepClick(GameObject button)
    {
        mGuidedButton = button;
        mKeptClick = EventTriggerListener.Get(button).onClick;
    }

    /// <summary>
    /// For a step that the guided press of the kept button finishes: when step is done, the
    /// button's handler goes back and runs once.
    /// </summary>
    protected bool DoneByPress(int step, int finishedStep)
    {
        if (finishedStep != step)
        {
            return false;
        }
        GiveBackClick(true);
        return true;
    }

    /// <summary>
    /// Puts the kept handler back, and runs it once when the guided press ended the step.
    /// </summary>
    public void GiveBackClick(bool pressed)
    {
        if (mGuidedButton == null)
        {
            return;
        }
        GameObject button = mGuidedButton;
        mGuidedButton = null;
        EventTriggerListener.Get(button).onClick = mKeptClick;
        if (pressed && mKeptClick != null) mKeptClick(button);
    }
}
