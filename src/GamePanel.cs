using UnityEngine;

/// <summary>
/// In-run HUD; UIBoxBase.StartNumFlash resumes play when it returns.
/// </summary>
public class GamePanel : UIBoxBase
{
}
