using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Idle models of roles, pets and changers (views Prefabs/Idles/&lt;id&gt;) on a stage rendered into
/// the target's texture.
/// </summary>
public class RenderIdleUnit
{
    public Texture pTexture;

    private GameObject mStage;
    private readonly List<GameObject> mIdles = new List<GameObject>();
    private float mOffsetY;

    public RenderIdleUnit(RawImage target)
    {
        pTexture = new RenderTexture(512, 512, 16);
        target.texture = pTexture;
        mStage = new GameObject("IdleStage");
    }

    /// <summary>
    /// Removes the shown models; offsetY is the height the next ones stand at.
    /// </summary>
    public void ClearIdles(float offsetY)
    {
        foreach (GameObject idle in mIdles)
        {
            if (idle != null) Object.Destroy(idle);
        }
        mIdles.Clear();
        mOffsetY = offsetY;
    }

    /// <summary>
    /// Null when the model has no idle view.
    /// </summary>
    public Animator AddIdle(int modelId, Vector3 pos)
    {
        GameObject view = Resources.Load<GameObject>("Prefabs/Idles/" + modelId);
        if (view == null || mStage == null)
        {
            return null;
        }
        GameObject idle = Object.Instantiate(view, mStage.transform);
        idle.name = modelId.ToString();
        idle.transform.localPosition = pos + new Vector3(0, mOffsetY, 0);
        mIdles.Add(idle);
        return idle.GetComponentInChildren<Animator>();
    }

    public void ReleaseSourse()
    {
        ClearIdles(0);
        if (mStage != null) Object.Destroy(mStage);
        pTexture = null;
    }
}
