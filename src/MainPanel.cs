using UnityEngine;

/// <summary>
/// Title screen of the main state.
/// </summary>
public class MainPanel : UIBoxBase
{
}
