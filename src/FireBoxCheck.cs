/*
 * A trigger zone that destroys props. Each Item-tagged collider with a PropsBase that enters gets
 * a fire effect at its position and is despawned into ItemPool. The pool is looked up once, in
 * Awake.
 */
using UnityEngine;
using PathologicalGames;

public class FireBoxCheck : MonoBehaviour
{
    PathologicalGames.SpawnPool itemPool;
    public FireBoxCheck()
    {
    }

    void Awake()
    {
        itemPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item") && col.transform.GetComponent<PropsBase>() != null)
        {
            MonoSingleton<EffectManager>.Instance.PlayEffect(col.transform.position, EffectNameDef.Fire, false, false);
            itemPool.Despawn(col.transform);
        }

    }

}
