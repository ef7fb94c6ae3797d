using EnumDataDef;

public class DeDashFSM : RoleFSMBase
{
    public DeDashFSM() : base(AnimState.Normal, 0.3f)
    {
    }
}
