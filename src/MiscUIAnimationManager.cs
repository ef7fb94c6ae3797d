using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays particle effects inside the UI.
/// </summary>
public class MiscUIAnimationManager : SingletonNoMono<MiscUIAnimationManager>
{
    private int mEffectCount;
    private readonly Dictionary<UIElement, List<GameObject>> mBoxEffects = new Dictionary<UIElement, List<GameObject>>();

    /// <summary>
    /// Plays the effect view prefabPath under parent; loop keeps it playing. It goes when box hides.
    /// </summary>
    public EffectSometing PlayEffect(Transform parent, string prefabPath, Vector3 scale, UIBoxBase box, bool loop)
    {
        EffectSometing effect = new EffectSometing();
        GameObject view = Resources.Load<GameObject>(prefabPath);
        if (view == null || parent == null)
        {
            return effect;
        }
        GameObject go = Object.Instantiate(view, parent);
        go.name = view.name;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = scale;
        if (box != null)
        {
            if (!mBoxEffects.ContainsKey(box)) mBoxEffects[box] = new List<GameObject>();
            mBoxEffects[box].Add(go);
        }
        effect.pSystem = go.GetComponent<ParticleSystem>();
        if (effect.pSystem != null)
        {
            effect.pSystem.loop = loop;
            effect.pSystem.Play();
        }
        effect.EffectID = ++mEffectCount;
        return effect;
    }

    /// <summary>
    /// Removes the effects played for the box; UIElement.Hide calls it.
    /// </summary>
    public void RemoveEffects(UIElement box)
    {
        List<GameObject> effects;
        if (!mBoxEffects.TryGetValue(box, out effects))
        {
            return;
        }
        mBoxEffects.Remove(box);
        foreach (GameObject go in effects) Object.Destroy(go);
    }
}
