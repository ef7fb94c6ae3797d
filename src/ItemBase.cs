using UnityEngine;

// Anything on the road the role can touch (tag Item): props and obstacles.
public class ItemBase : MonoBehaviour
{
    public int id;

    public SectionDetail pParentSection { get; private set; }

    // A pooled copy may come back with the section of its last use; its spawner sets a new one.
    public virtual void Init()
    {
        pParentSection = null;
    }

    public virtual void GetItem()
    {
    }

    public void SetParentSection(SectionDetail section)
    {
        pParentSection = section;
    }
}
