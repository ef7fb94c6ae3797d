/*
 * Front end over SpawnManager's effect pool. PreloadEffect reads each public field of
 * EffectNameDef and spawns and despawns an effect for each, so the pool is filled ahead of use.
 * Each PlayEffect overload takes an instance, resets its transform and makes sure it has an
 * EffectItem. It then calls InitEffect and PlayEffect on that item, in that order. The Transform
 * returned is what StopEffect, SetBiggerEffect and RecoverBigger expect.
 */
using UnityEngine;
using System.Reflection;

public class EffectManager : MonoSingleton<EffectManager> {

    /// <summary>
    /// 提取所有特效代码中定义的特效到特效池中
    /// </summary>
    public void PreloadEffect() {
        FieldInfo[] fieldInfos = typeof(EffectNameDef).GetFields();
        if (fieldInfos == null) return;
        for (int i = 0; i < fieldInfos.Length; i++) {
            // GetValue is called with a null target, so the fields must be static.
            Transform effect = SpawnManager.Instance.SpawnEffect(fieldInfos[i].GetValue(null).ToString(), 1);
            SpawnManager.Instance.DespawnEffect(effect);
        }
    }

    /// <summary>
    /// 播放粒子系统
    /// </summary>
    /// <param name="target">粒子播放对象</param>
    /// <param name="effectId">粒子文件夹路径名</param>
    /// <param name="isAsChild">true:以子对象播放位置。false:以动画播放位置</param>
    public Transform PlayEffect(Transform target, string effectId, bool isLoop=false, bool isAsChild= true) {
        Transform particle = GetEffect(effectId);
        if (null == particle) {
            Logger.Error("Missing Effect " + effectId);
            return null;
        }
        // When isAsChild is false the parent is left as it was, and EffectItem moves the effect to
        // the target's position instead.
        if (isAsChild) {
            particle.parent = target;
        }
        particle.localPosition = Vector3.one;
        particle.localRotation = Quaternion.identity;
        particle.localScale = Vector3.one;     // 先避免第二次取出对象,第一次重置变大的scale

        // Adding the component on the first spawn means that later spawns of the same pooled
        // object find it already there.
        EffectItem item = particle.GetComponent<EffectItem>();
        if (item == null) {
            item = particle.gameObject.AddComponent<EffectItem>();
        }

        // target.position is read here even when isAsChild is false, so target must not be null.
        item.InitEffect(effectId, target.position,isLoop,isAsChild);
        item.PlayEffect();

        return particle;
    }

    /// <summary>
    /// 特效挂在自身特效管理器的下面
    /// </summary>
    public Transform PlayEffect(Vector3 position, string effectId, bool isLoop=false, bool isAsChild = false) {
        Transform particle = GetEffect(effectId);
        if (null == particle) {
            Logger.Error("Missing Effect " + effectId);
            return null;
        }
        // The effect is always parented under the manager. Because isAsChild defaults to false
        // here, EffectItem applies the same world position again when it plays.
        particle.parent = transform;
        particle.position = position;
        particle.localScale = Vector3.one;     // 避免第二次取出对象时变大

        EffectItem item = particle.GetComponent<EffectItem>();
        if (item == null) {
            item = particle.gameObject.AddComponent<EffectItem>();
        }

        item.InitEffect(effectId, position,isLoop,isAsChild);
        item.PlayEffect();

        return particle;
    }
		
	///<summary>
	///主动停止粒子效果播放，删除时使用
	/// </summary>
	public void StopEffect(Transform particle)
	{
		if(null != particle){
            // This relies on the EffectItem that PlayEffect attaches. Scaling is undone before the
            // despawn, so the next user of the pooled instance gets its base size.
            particle.GetComponent<EffectItem>().RecoverBigger();
            SpawnManager.Instance.DespawnEffect(particle);
		}	
	}

    /// <summary>
    /// 粒子效果放大缩小
    /// </summary>
    public void SetBiggerEffect(Transform particleTrans, float bigger) {
        particleTrans.GetComponent<EffectItem>().ScaleParticleSystem(bigger);
    }

    /// <summary>
    /// 恢复放大的状态
    /// </summary>
    public void RecoverBigger(Transform particleTrans) {
        particleTrans.GetComponent<EffectItem>().RecoverBigger();
    }

    public void ClearAllEffect() {

    }

    private Transform GetEffect(string effectId) {
        // PreloadEffect calls SpawnManager with the same arguments.
        return SpawnManager.Instance.SpawnEffect(effectId, 1);
    }
}
