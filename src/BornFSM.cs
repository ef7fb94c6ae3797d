/// <summary>
/// Adds nothing to RoleFSMBase.
/// </summary>
public class BornFSM : RoleFSMBase
{
}
