using EnumDataDef;

public class Drop2FSM : RoleFSMBase
{
    public Drop2FSM() : base(AnimState.Drop2)
    {
    }
}
