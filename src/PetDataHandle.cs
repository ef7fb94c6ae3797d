/*
 * On construction, gives every PetData row a level and an experience entry, and every PetFoodData
 * row a zero stock; CheckPetUnlock reads the level table.
 */
using System.Collections.Generic;

/// <summary>
/// The player's pets (level, 0 = locked), their experience and the pet food stock.
/// </summary>
public class PetDataHandle
{
    public int curPetId = 50002;
    public Dictionary<int, int> PetStateDic = new Dictionary<int, int>();
    public Dictionary<int, int> PetExpDic = new Dictionary<int, int>();
    public Dictionary<int, int> PetFoodDic = new Dictionary<int, int>();

    public PetDataHandle()
    {
        foreach (int id in ConfigDataT<PetData>.dataMap.Keys)
        {
            // Only the default pet starts at level 1, and only if it is a PetData row.
            PetStateDic[id] = id == curPetId ? 1 : 0;
            PetExpDic[id] = 0;
        }
        foreach (int id in ConfigDataT<PetFoodData>.dataMap.Keys) PetFoodDic[id] = 0;
    }

    public bool CheckPetUnlock(int petId)
    {
        int level;
        // A pet absent from the table counts as locked.
        return PetStateDic.TryGetValue(petId, out level) && level > 0;
    }
}
