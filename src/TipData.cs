/// <summary>
/// What a TipPanel shows: its kind (which buttons) and its text.
/// </summary>
public class TipData
{
    public EnumDataDef.TipType Type;
    public string Text;

    public TipData(EnumDataDef.TipType type, string text)
    {
        Type = type;
        Text = text;
    }
}
