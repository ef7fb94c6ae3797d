using System.Collections.Generic;

/// <summary>
/// Draws the daily task set: DailyCount distinct mission ids from DailyMin to DailyMax.
/// </summary>
public class RandomLogic
{
    public const int DailyMin = 52101;
    public const int DailyMax = 52122;
    public const int DailyCount = 8;

    private static readonly System.Random mRandom = new System.Random();

    public List<int> RandomArray(int min, int max, int count)
    {
        List<int> pool = new List<int>();
        for (int i = min; i <= max; i++) pool.Add(i);
        List<int> result = new List<int>();
        while (result.Count < count && pool.Count > 0)
        {
            int n = mRandom.Next(pool.Count);
            result.Add(pool[n]);
            pool.RemoveAt(n);
        }
        return result;
    }

    /// <summary>
    /// A stored set is kept only when it has the right size of distinct ids in range.
    /// </summary>
    public bool RandomArrayEffect(List<int> array)
    {
        if (array == null || array.Count != DailyCount) return false;
        HashSet<int> seen = new HashSet<int>();
        foreach (int id in array)
        {
            if (id < DailyMin || id > DailyMax || !seen.Add(id)) return false;
        }
        return true;
    }

    public bool RandomArrayContain(List<int> array, int id)
    {
        return array != null && array.Contains(id);
    }
}
