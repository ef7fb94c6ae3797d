/// <summary>
/// Subclass of RoleFSMBase that adds nothing and overrides nothing.
/// </summary>
public class WinFSM : RoleFSMBase
{
}
