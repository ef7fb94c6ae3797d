using UnityEngine;

/// <summary>
/// Shared top bar shown under the lobby, task and level-select screens.
/// </summary>
public class CommonPanel : UIBoxBase
{
}
