/// <summary>
/// Data of the gift panels: the Shopdata row, the store item it orders and where it was opened from.
/// </summary>
public class PackagePaymentInfo
{
    public int ShopID { get; set; }
    public EIAPAction payAction { get; set; }
    public int JumpFlag { get; set; }
}
