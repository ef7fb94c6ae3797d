using UnityEngine;

// Items and effects from their pools; null when the view is missing.
public class SpawnManager : SingletonNoMono<SpawnManager>
{
    // tag (the caller's name) and n (a preload hint) are not needed by the pools here.
    public Transform SpawnItem(string tag, string prefabName, int n)
    {
        Transform t = MonoSingleton<PoolsManager>.Instance.Spawn("ItemPool", "Prefabs/Items/" + prefabName);
        // A spawned item comes armed.
        ItemBase item = t == null ? null : t.GetComponent<ItemBase>();
        if (item != null)
        {
            item.Init();
        }
        return t;
    }

    public Transform SpawnEffect(string effectId, int n)
    {
        return MonoSingleton<PoolsManager>.Instance.Spawn("EffectPool", "Prefabs/Effects/" + effectId);
    }

    public void DespawnEffect(Transform t)
    {
        MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("EffectPool", t);
    }

    public void DespawnItem(Transform t)
    {
        MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("ItemPool", t);
    }
}
