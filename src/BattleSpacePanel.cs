using UnityEngine;

/// <summary>
/// Battle-space HUD; UIBoxBase.StartNumFlash resumes play when it returns.
/// </summary>
public class BattleSpacePanel : UIBoxBase
{
}
