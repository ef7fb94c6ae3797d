using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward popup: one row per granted item. onConfirm runs only when the confirm button closes it.
/// </summary>
public class GetPropPanel : UIBoxBase
{
    public Action onConfirm;

    private UIImage Title;
    private GameObject ItemTemplate;

    protected override void OnCreate()
    {
        base.OnCreate();
        Title = GetElement<UIImage>("Title");
        ItemTemplate = transform.Find("List/Item").gameObject;
        GetElement<UIButton>("ConfirmBtn").OnBindEventClick(OnConfirmClick);
    }

    public override void SetStateData(object data, UIBoxBase box = null)
    {
        GetPropContextInfo info = data as GetPropContextInfo;
        if (info == null)
        {
            return;
        }
        Title.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(info.IconPathPrefix + info.TitleSpriteName));

        // Rebuilt on every call, so a second reward replaces the rows of the first.
        RemoveDynamicElements(true);
        if (info.Items == null)
        {
            return;
        }
        int i = 0;
        foreach (KeyValuePair<int, int> kv in info.Items)
        {
            UIImageTextDot row = AddElement<UIImageTextDot>(ItemTemplate, "Item" + i++);
            row.gameObject.SetActive(true);
            row.refresh(info.IconPathPrefix, kv.Key, kv.Value.ToString(), true, this);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Handlers are added with +=, so they are dropped here or they would pile up.
        onConfirm = null;
    }

    private void OnConfirmClick(GameObject go)
    {
        Action confirm = onConfirm;
        Hide();
        if (confirm != null)
        {
            confirm();
        }
    }
}
