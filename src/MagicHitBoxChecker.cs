/*
 * Calls BeAttack(100) on any ObstacleBase of an Item-tagged collider entering this trigger; Init
 * and OnTriggerExit do nothing.
 */
using UnityEngine;

public class MagicHitBoxChecker : MonoBehaviour
{

    private ObstacleBase item;

	public void Init()
	{

	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			item = col.transform.GetComponent<ObstacleBase>();
			if (item!=null)
			{
				item.BeAttack(100);		
			}

		}
	}

	private void OnTriggerExit(Collider col)
	{
		
	}

}
