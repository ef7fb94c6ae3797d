using System.Collections.Generic;

public class RoleData
{
    /// <summary>Jump speed by jump number, keys 1 to the jump count.</summary>
    public Dictionary<int, float> jumpCountY;
    public int groundAtkCount;
    public int jumpAttackCount;
    /// <summary>Effect ids by key atk1..atk3.</summary>
    public Dictionary<string, string> effect;
    /// <summary>Clip names by key attack1..3, jump, behit, lose.</summary>
    public Dictionary<string, string> audio;
    public float multiple;
    public int changerId;
    /// <summary>Prop id paid to unlock; 0 means sold only through the gift UI.</summary>
    public int costType;
    public int costValue;
    public int maxLevel;
}
