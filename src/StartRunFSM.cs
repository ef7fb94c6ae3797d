/*
 * Role state firing StartRunTrigger that calls RunOn after 0.5 seconds.
 */
using EnumDataDef;

public class StartRunFSM : RoleFSMBase
{
    public StartRunFSM() : base(AnimState.Normal, 0.5f)
    {
    }
}
