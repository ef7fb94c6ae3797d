using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates each panel once from its view UI/&lt;Panel&gt; under the UI root, and shows and hides
/// panels by type.
/// </summary>
public class UIManager : SingletonNoMono<UIManager>
{
    private Transform mUIRoot;
    private readonly Dictionary<Type, UIBoxBase> mPages = new Dictionary<Type, UIBoxBase>();

    public Transform UIRoot
    {
        get
        {
            if (mUIRoot == null)
            {
                mUIRoot = new GameObject("UIRoot", typeof(Canvas)).transform;
                mPages.Clear();
            }
            return mUIRoot;
        }
    }

    public T GetUIPage<T>() where T : UIBoxBase
    {
        UIBoxBase page;
        return mPages.TryGetValue(typeof(T), out page) && page != null ? (T)page : null;
    }

    /// <summary>
    /// The panel is created hidden, and its OnCreate runs once.
    /// </summary>
    public T CreateAndGetUIPage<T>() where T : UIBoxBase
    {
        T page = GetUIPage<T>();
        if (page != null)
        {
            return page;
        }
        GameObject view = Resources.Load<GameObject>("UI/" + typeof(T).Name);
        if (view == null)
        {
            Logger.Error("Missing view UI/" + typeof(T).Name);
            return null;
        }
        GameObject go = UnityEngine.Object.Instantiate(view, UIRoot);
        go.name = typeof(T).Name;
        go.SetActive(false);
        page = go.GetComponent<T>();
        if (page == null) page = go.AddComponent<T>();
        mPages[typeof(T)] = page;
        page.Create();
        return page;
    }

    /// <summary>
    /// Shows the panel on top of the others, then hands it non-null data.
    /// </summary>
    public T ShowPanel<T>(object data = null, UIBoxBase box = null) where T : UIBoxBase
    {
        T page = CreateAndGetUIPage<T>();
        if (page == null)
        {
            return null;
        }
        page.transform.SetAsLastSibling();
        page.Show();
        if (data != null) page.SetStateData(data, box);
        return page;
    }

    public void HidePanel<T>() where T : UIBoxBase
    {
        T page = GetUIPage<T>();
        if (page != null) page.Hide();
    }

    public void DeleteUI(UIBoxBase page)
    {
        foreach (KeyValuePair<Type, UIBoxBase> kv in mPages)
        {
            if (kv.Value == page)
            {
                mPages.Remove(kv.Key);
                break;
            }
        }
        UnityEngine.Object.Destroy(page.gameObject);
    }
}
