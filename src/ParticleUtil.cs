using UnityEngine;

public static class ParticleUtil
{
    /// <summary>
    /// The longest play time (duration plus particle lifetime) of the systems under t.
    /// </summary>
    public static float GetPSPlayTime(Transform t)
    {
        float time = 0;
        foreach (ParticleSystem ps in t.GetComponentsInChildren<ParticleSystem>(true))
        {
            time = Mathf.Max(time, ps.duration + ps.startLifetime);
        }
        return time;
    }
}
