using UnityEngine;

/// <summary>
/// Character upgrade screen.
/// </summary>
public class CharacterPanel : UIBoxBase
{
}
