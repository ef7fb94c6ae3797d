/// <summary>
/// Role state that adds nothing to RoleFSMBase's behaviour.
/// </summary>
public class LoseFSM : RoleFSMBase
{
}
