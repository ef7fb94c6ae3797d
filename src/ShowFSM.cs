/// <summary>
/// Role state firing ShowTrigger, with Normal state and no timing.
/// </summary>
public class ShowFSM : RoleFSMBase
{
}
