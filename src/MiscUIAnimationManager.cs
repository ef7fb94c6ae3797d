using UnityEngine;

/// <summary>
/// Plays particle effects inside the UI.
/// </summary>
public class MiscUIAnimationManager : SingletonNoMono<MiscUIAnimationManager>
{
    private int mEffectCount;

    /// <summary>
    /// Plays the effect view prefabPath under parent; loop keeps it playing.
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
        effect.pSystem = go.GetComponent<ParticleSystem>();
        if (effect.pSystem != null)
        {
            effect.pSystem.loop = loop;
            effect.pSystem.Play();
        }
        effect.EffectID = ++mEffectCount;
        return effect;
    }
}
