using System.Collections.Generic;

public class PetData
{
    /// <summary>Skill id to value (per mille for the time bonuses).</summary>
    public Dictionary<int, int> skill;
}
