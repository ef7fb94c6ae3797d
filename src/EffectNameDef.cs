// Every effect id the game plays; EffectManager.PreloadEffect reads them all.
public class EffectNameDef
{
    /// <summary>
    /// Ids are strings and are not in name order: Attack3 is 40004 and DoubleJump is 40003.
    /// </summary>
    public const string Attack1 = "40001";
    public const string Attack2 = "40002";
    public const string Attack3 = "40004";
    public const string DoubleJump = "40003";
    public const string Dash = "40006";
    public const string Bell = "40007";
    public const string Magnet = "40013";
    public const string BoxBreak = "40014";
    public const string ReviveSource = "40015";
    public const string Fire = "40019";
    public const string Spring = "40070";
    public const string Reward = "40088";
    public const string ScreenWin = "10002";
    public const string ScreenHit = "10003";
}
