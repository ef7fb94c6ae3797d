using UnityEngine;

/// <summary>
/// On/off button; the child "Dot" shows the on state.
/// </summary>
public class UIButtonToggleDot : UIButton
{
    private Transform mDot;
    private bool mIsOn;

    protected override void OnCreate()
    {
        base.OnCreate();
        mDot = transform.Find("Dot");
    }

    public void RefreshToggle(bool isOn)
    {
        mIsOn = isOn;
        if (mDot != null) mDot.gameObject.SetActive(isOn);
    }

    /// <summary>
    /// Flips the state and returns the new one.
    /// </summary>
    public bool ToggleClick()
    {
        RefreshToggle(!mIsOn);
        return mIsOn;
    }
}
