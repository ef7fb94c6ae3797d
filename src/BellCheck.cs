/*
 * A timed trigger zone. Init stores a lifetime in seconds and starts a coroutine that counts it
 * down by frame time. While the zone lasts, each Item-tagged collider that enters and has a
 * PropsBase gets AddWingAndFly(1). When the time runs out, the zone despawns itself into ItemPool.
 */
using UnityEngine;
using System.Collections;

public class BellCheck : MonoBehaviour 
{
    private float PropTime = 0.0f;
	
	public BellCheck()
	{
	}

    public void Init(float time)
    {
        PropTime = time;
        StartCoroutine("IEBellCheck");
    }

	protected virtual IEnumerator IEBellCheck()
	{
        // A time of zero or less skips the loop, so the zone despawns on the coroutine's first
        // step.
        while (PropTime > 0)
        {
            PropTime -= Time.deltaTime;
            yield return 0;
        }

        PropTime = 0;

        StopCoroutine("IEBellCheck");

        PathologicalGames.SpawnPool pool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
        pool.Despawn(transform);
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Item"))
        {
            PropsBase propBase;
            if((propBase = col.transform.GetComponent<PropsBase>()) != null)
            {
                propBase.AddWingAndFly(1);
            }
        }
    }
}
