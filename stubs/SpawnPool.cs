// Stand-in for PoolManager's PathologicalGames.SpawnPool: reuses despawned copies of a prefab, else instantiates one.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames;

public class SpawnPool : MonoBehaviour
{
    [System.NonSerialized] readonly List<KeyValuePair<Transform, Transform>> m_Items = new List<KeyValuePair<Transform, Transform>>();
    [System.NonSerialized] readonly HashSet<Transform> m_Spawned = new HashSet<Transform>();

    public Transform Spawn(Transform prefab)
    {
        Transform inst = null;
        m_Items.RemoveAll(kv => kv.Value == null);
        foreach (var kv in m_Items)
            if (kv.Key == prefab && !m_Spawned.Contains(kv.Value)) { inst = kv.Value; break; }
        if (inst == null)
        {
            inst = Instantiate(prefab.gameObject).transform;
            m_Items.Add(new KeyValuePair<Transform, Transform>(prefab, inst));
        }
        inst.name = prefab.name;
        inst.SetParent(null, false);
        inst.position = prefab.position;
        inst.rotation = prefab.rotation;
        inst.localScale = prefab.localScale;
        m_Spawned.Add(inst);
        inst.gameObject.SetActive(true);
        return inst;
    }

    public void Despawn(Transform instance)
    {
        m_Spawned.Remove(instance);
        instance.gameObject.SetActive(false);
        instance.SetParent(transform, false);
    }

    public bool IsSpawned(Transform instance) => m_Spawned.Contains(instance);

    public void DespawnAll()
    {
        foreach (var t in new List<Transform>(m_Spawned)) if (t != null) Despawn(t);
        m_Spawned.Clear();
    }
}
