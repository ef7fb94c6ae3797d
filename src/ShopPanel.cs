using UnityEngine;

/// <summary>
/// Shop screen; the page it opens on comes as data.
/// </summary>
public class ShopPanel : UIBoxBase
{
}
