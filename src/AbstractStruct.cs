namespace UGUI
{
    /// <summary>
    /// Base of the display data handed to UI rows.
    /// </summary>
    public abstract class AbstractStruct
    {
    }
}
