using UnityEngine;

// Anything on the road the role can touch (tag Item): props and obstacles.
public class ItemBase : MonoBehaviour
{
    public int id;

    public SectionDetail pParentSection { get; private set; }

    public virtual void Init()
    {
    }

    public virtual void GetItem()
    {
    }

    public void SetParentSection(SectionDetail section)
    {
        pParentSection = section;
    }
}
