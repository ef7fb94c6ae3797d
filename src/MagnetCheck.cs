/*
 * Same behaviour as FlyMagnetChecker: entering Item-tagged props are drawn toward the parent,
 * except id 10018.
 */
using UnityEngine;

public class MagnetCheck : MonoBehaviour
{
	
	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			var item = col.transform.GetComponent<PropsBase>();
			if (item!=null)
			{
				if (item.id==10018)//过滤重生源的磁铁
				{
					return;
				}
				item.UseAbsorbAnim(gameObject.transform.parent, 0, 4);
			}


		}
	}

}
