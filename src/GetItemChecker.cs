/*
 * Collects the ItemBase on any Item-tagged collider entering this trigger, and also plays the
 * ReviveSource effect here when its id is 10019.
 */
using UnityEngine;

public class GetItemChecker : MonoBehaviour
{
    private ItemBase item;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Item"))
		{
			item = col.transform.GetComponent<ItemBase>();
			if (item!=null)
			{
				item.GetItem();
                if (item.id==10019)//重生源
                {
                    MonoSingleton<EffectManager>.Instance.PlayEffect(this.transform, EffectNameDef.ReviveSource);
                }
			
            }

		}
	}

}
