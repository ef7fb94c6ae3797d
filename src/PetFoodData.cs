/// <summary>
/// Config row of a pet food: its price and its experience gain.
/// </summary>
public class PetFoodData
{
    public int costID;
    public int costValue;
    public int expAdd;
}
