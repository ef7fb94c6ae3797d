public class DiamondAwardData
{
    public int gainType;
    public int gainValue;
    public int unlockLevel;
    /// <summary>Hours.</summary>
    public int gapTime;
}
