using System.Collections.Generic;

// One road section: its live items and the item indexes already used up.
public class SectionDetail
{
    public bool pIsInit;
    public readonly List<ItemBase> pItems = new List<ItemBase>();
    public readonly List<int> pDeactivity = new List<int>();

    public void AddItem(ItemBase item)
    {
        if (!pItems.Contains(item))
        {
            pItems.Add(item);
        }
    }

    public void RemoveItem(ItemBase item)
    {
        pItems.Remove(item);
    }

    public void AddDeactivity(int itemIndex)
    {
        pDeactivity.Add(itemIndex);
    }
}
