using EnumDataDef;

public class BehitFSM : RoleFSMBase
{
    public BehitFSM() : base(AnimState.Behit, 0.5f)
    {
    }
}
