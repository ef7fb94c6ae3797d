/*
 * Holds one SpawnPool per name. Spawn loads the prefab from Resources on every call and spawns it
 * in the named pool; ReturnPrfabToPool gives an instance back, and DespawnAll empties each pool
 * made so far.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

// The pools "ItemPool", "EffectPool" and "CharaterPool", made on first use as children.
public class PoolsManager : MonoSingleton<PoolsManager>
{
    private readonly Dictionary<string, SpawnPool> mPools = new Dictionary<string, SpawnPool>();

    public SpawnPool GetPoolByName(string poolName)
    {
        SpawnPool pool;
        // Unity's == treats a destroyed pool as null, so a pool lost along with its GameObject is
        // built again.
        if (!mPools.TryGetValue(poolName, out pool) || pool == null)
        {
            GameObject go = new GameObject(poolName);
            go.transform.parent = transform;
            pool = go.AddComponent<SpawnPool>();
            mPools[poolName] = pool;
        }
        return pool;
    }

    // prefabPath is under Resources, e.g. "Prefabs/Items/10001".
    public Transform Spawn(string poolName, string prefabPath)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabPath);
        // A missing prefab returns null without creating the pool.
        return prefab == null ? null : GetPoolByName(poolName).Spawn(prefab.transform);
    }

    public void ReturnPrfabToPool(string poolName, Transform t)
    {
        if (t != null)
        {
            GetPoolByName(poolName).Despawn(t);
        }
    }

    public void DespawnAll()
    {
        foreach (SpawnPool pool in mPools.Values)
        {
            if (pool != null)
            {
                pool.DespawnAll();
            }
        }
    }
}
