using EnumDataDef;

public class Drop1FSM : RoleFSMBase
{
    public Drop1FSM() : base(AnimState.Drop1)
    {
    }
}
