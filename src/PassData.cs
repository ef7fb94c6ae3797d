using System.Collections.Generic;

/// <summary>
/// Level progress: PassInfo holds a flag per level, negative for locked.
/// </summary>
public class PassData
{
    public int curGamePass = 1;
    public int curUnlockPass = 1;
    public int MaxPassCount = 10;
    public Dictionary<int, int> PassInfo = new Dictionary<int, int>();

    public PassData()
    {
        for (int i = 1; i <= MaxPassCount; i++) PassInfo[i] = i <= curUnlockPass ? 0 : -1;
    }
}
