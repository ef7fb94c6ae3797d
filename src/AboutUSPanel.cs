using UnityEngine;

/// <summary>
/// About screen opened from the settings.
/// </summary>
public class AboutUSPanel : UIBoxBase
{
}
