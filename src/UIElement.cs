using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every UI control: created once, shown and hidden, finds its child elements and clones
/// templates into dynamic elements.
/// </summary>
public class UIElement : MonoBehaviour
{
    public UGUI.UITweenerBase DefaultTweener;

    private bool mCreated;
    private readonly List<GameObject> mDynamicElements = new List<GameObject>();

    /// <summary>
    /// Runs OnCreate the first time only.
    /// </summary>
    internal void Create()
    {
        if (mCreated)
        {
            return;
        }
        mCreated = true;
        OnCreate();
    }

    #region Virtual Method

    protected virtual void OnCreate()
    {
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
    }

    public virtual void PlayShowAnimation()
    {
        if (DefaultTweener != null) DefaultTweener.PlayForward();
    }

    #endregion

    /// <summary>
    /// How many elements are inside their OnShow; GameStateManager holds a state change until none is.
    /// </summary>
    public static int ShowsRunning { get; private set; }

    public void Show()
    {
        gameObject.SetActive(true);
        ShowsRunning++;
        try
        {
            OnShow();
        }
        finally
        {
            ShowsRunning--;
        }
        PlayShowAnimation();
        if (ShowsRunning == 0) GameStateManager.Instance.RunHeldChange();
    }

    /// <summary>
    /// A hidden element is left as it is, so OnHide runs once per showing. The UI effects played
    /// for it go with it.
    /// </summary>
    public void Hide()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        OnHide();
        MiscUIAnimationManager.Instance.RemoveEffects(this);
        gameObject.SetActive(false);
    }

    #region Elements

    public T GetElement<T>(string childPath) where T : Component
    {
        Transform child = transform.Find(childPath);
        if (child == null)
        {
            Debug.LogError(name + " has no element " + childPath);
            return null;
        }
        T element = child.GetComponent<T>();
        if (element == null) element = child.gameObject.AddComponent<T>();
        UIElement ui = element as UIElement;
        if (ui != null) ui.Create();
        return element;
    }

    /// <summary>
    /// Clones the template beside it under the given name; the clone keeps the template's active
    /// state and is removed by RemoveDynamicElements, wherever it was moved.
    /// </summary>
    public T AddElement<T>(GameObject template, string elementName) where T : UIElement
    {
        GameObject go = Instantiate(template, template.transform.parent);
        go.name = elementName;
        mDynamicElements.Add(go);
        T element = go.GetComponent<T>();
        if (element == null) element = go.AddComponent<T>();
        element.Create();
        return element;
    }

    public void RemoveDynamicElements(bool immediate = false)
    {
        foreach (GameObject go in mDynamicElements)
        {
            if (go == null) continue;
            if (immediate) DestroyImmediate(go);
            else Destroy(go);
        }
        mDynamicElements.Clear();
    }

    #endregion

    #region Panels

    public T ShowPanel<T>(object data = null, UIBoxBase box = null) where T : UIBoxBase
    {
        return UIManager.Instance.ShowPanel<T>(data, box);
    }

    public void HidePanel<T>() where T : UIBoxBase
    {
        UIManager.Instance.HidePanel<T>();
    }

    #endregion

    /// <summary>
    /// The value padded with zeros to digits places, with thousands separators when separators is set.
    /// </summary>
    public string LocalNum(int value, int digits, bool separators)
    {
        string text = separators ? value.ToString("N0") : value.ToString();
        return text.PadLeft(digits, '0');
    }
}
