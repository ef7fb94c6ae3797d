/*
 * Wraps one pooled particle effect object. InitEffect configures it while it is inactive, and
 * PlayEffect then switches it on and starts its particle systems. A non-looping effect returns
 * itself to SpawnManager after a play time worked out by ParticleUtil. ScaleParticleSystem applies
 * a scale factor once and keeps it, so that RecoverBigger can apply the inverse before the object
 * is reused.
 */
using UnityEngine;
using System.Collections;

public class EffectItem : MonoBehaviour {

    ParticleSystem          particle;
    string                  EffectId;
    bool                    mIsAsChild;
	private bool			isplayOnAwake;
    bool                    IsBigger = false;
    float                   bigger;
	private Vector3			TargetPos;

    public void InitEffect(string effectId, Vector3 pos,bool loop = false,bool isAsChild=true) {
        // The object stays inactive until PlayEffect switches it on.
        gameObject.SetActive(false);
	
        EffectId    = effectId;
		TargetPos   = pos;
        mIsAsChild  = isAsChild;

        particle    = gameObject.GetComponent<ParticleSystem>();
        // Passing true includes inactive children, so disabled sub-effects get the same loop
        // setting.
        ParticleSystem[] pars = gameObject.GetComponentsInChildren<ParticleSystem>(true);
        foreach (var par in pars) {
            par.loop = loop;
        }
    }

    public void PlayEffect() {
        gameObject.SetActive(true);

        ParticleSystem[] pars = gameObject.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < pars.Length; i ++ )
        {
            pars[i].Play();
        }

        // When the effect is attached as a child, the caller has already placed it; otherwise it
        // moves to the world position captured in InitEffect.
        if (!mIsAsChild) {
            transform.position = TargetPos;
        }

		// Only the root system's loop flag decides recycling. Looping effects stay alive until
		// EffectManager.StopEffect despawns them.
		if ((null == particle) ||  !particle.loop) {
            StartCoroutine(DelayRecycle());
		}
    }

    IEnumerator DelayRecycle() {
        // 根据粒子效果决策回收时间
        float effectTm = ParticleUtil.GetPSPlayTime(transform);

        yield return new WaitForSeconds(effectTm);
        StopCoroutine(DelayRecycle());
        SpawnManager.Instance.DespawnEffect(transform);
    }

    /// <summary>
    /// Scaling by 2 doubles start size, speed, rotation and local scale. A second call does nothing
    /// until RecoverBigger runs, which then scales by 0.5.
    /// </summary>
    public void ScaleParticleSystem(float scale) {
        if (IsBigger) return;
        IsBigger = true;
        bigger = scale;
        ParticleSystem[] pars = transform.GetComponentsInChildren<ParticleSystem>(true);
        foreach (var par in pars) {
			par.startSize		*= scale;
			par.startSpeed		*= scale;
			par.startRotation	*= scale;
			par.transform.localScale *= scale;
        }
    }

    public float Bigger {
        get { return bigger; }
        set { bigger = value; }
    }

    public void RecoverBigger() {
        if (!IsBigger) return;
        // Cleared before the call below so the guard in ScaleParticleSystem lets the undo through,
        // and again after it, since that call sets it, so a later scale is applied.
        IsBigger = false;
        // A stored factor of 1 means there is nothing to undo.
        if (bigger != 1) {
            ScaleParticleSystem(1 / bigger);
            bigger = 1;
            IsBigger = false;
        }

    }

    public ParticleSystem GetParticle() {
        return particle;
    }

    /// <summary>
    /// 获取粒子效果的路径名
    /// </summary>
    public string GetEffectId() {
        return EffectId;
    }

    public bool GetIsChild() {
        return mIsAsChild;
    }
}
