/*
 * Draws entering Item-tagged props toward the running role from RoleService, with 10 instead of 4
 * as the last argument; id 10018 is skipped.
 */
using UnityEngine;

public class MagnetGetItemBoxCheck : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			var item = col.transform.GetComponent<PropsBase>();
			if (item != null)
			{
				if (item.id == 10018)//过滤重生源的磁铁
				{
					return;
				}
				item.UseAbsorbAnim(SingletonNoMono<RoleService>.Instance.GetRunningRole().transform, 0, 10);
			}
		}
	}
}
