/*
 * A trigger zone that swaps certain props for a new item. When an Item-tagged prop with id 10002,
 * 10003 or 10028 enters, the zone spawns item "10001" from the pool. If the prop belongs to a
 * section, the new item takes over its place there. The new item is then placed at the prop's
 * position, and the prop is returned to ItemPool.
 */
using UnityEngine;

public class ConversionCheck : MonoBehaviour
{

    public ConversionCheck()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        PropsBase propBase = col.transform.GetComponent<PropsBase>();
        if (col.CompareTag("Item") && propBase != null)
            {
                int id = propBase.id;
                if (id == 10002 || id == 10003 || id == 10028)
                {
                    // If the spawn returns null, the original prop stays where it is and is not
                    // pooled.
                    Transform t = SpawnManager.Instance.SpawnItem("Conversion", "10001", 5);
                    if (t != null)
                    {
                        ItemBase item = t.GetComponent<ItemBase>();
                        if (null != item)
                        {
                            item.Init();

                            //奖励币处于显示状态，就把刚刚生成的币添加到它的parentSection里面
                            if (propBase.pParentSection != null)
                            {
                                // The new item joins the section and is given it as parent before
                                // the old prop is removed from it.
                                propBase.pParentSection.AddItem(item);

                                item.SetParentSection(propBase.pParentSection);

                                propBase.pParentSection.RemoveItem(propBase);
                            }
                        }
                        t.parent = col.transform.parent;
                        t.position = col.transform.position;
                        // Rotate works relative to the spawned item's current orientation, and the
                        // scale is then reset to one.
                        t.Rotate(new Vector3(-90f, 0f, 0f));
                        t.localScale = Vector3.one;
                        MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("ItemPool", col.transform);
                    }
                }
            }        
    }
}
