using UnityEngine;

/// <summary>
/// Button with a red dot, the child "Dot".
/// </summary>
public class UIButtonDot2 : UIButton
{
    private Transform mDot;

    protected override void OnCreate()
    {
        base.OnCreate();
        mDot = transform.Find("Dot");
    }

    public void ShowAndHide(bool flag)
    {
        if (mDot != null) mDot.gameObject.SetActive(flag);
    }
}
