/// <summary>
/// Role state firing RebornTrigger, with Normal state and no timing.
/// </summary>
public class RebornFSM : RoleFSMBase
{
}
