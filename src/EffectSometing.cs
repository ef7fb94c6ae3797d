using UnityEngine;

/// <summary>
/// A UI effect played by MiscUIAnimationManager.
/// </summary>
public class EffectSometing
{
    public ParticleSystem pSystem;
    public int EffectID;
}
