using UnityEngine;

/// <summary>
/// Base of the panels that UIManager shows and hides.
/// </summary>
public class UIBoxBase : UIElement
{
    /// <summary>Whether the panel wants the dark backdrop behind it.</summary>
    public bool NeedBlackBG = true;

    public virtual void SetStateData(object data, UIBoxBase box = null)
    {
    }

    protected virtual void OnButtonClick(GameObject go)
    {
    }

    /// <summary>
    /// The countdown a play panel shows before play goes on; here play resumes at once.
    /// </summary>
    public virtual void StartNumFlash()
    {
        GameSceneManager.Instance.GameContinue();
    }
}
