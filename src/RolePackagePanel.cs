using UnityEngine;

/// <summary>
/// Single-role gift offer; the data is a PackagePaymentInfo.
/// </summary>
public class RolePackagePanel : UIBoxBase
{
}
