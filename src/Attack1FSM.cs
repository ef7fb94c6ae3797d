using EnumDataDef;

public class Attack1FSM : RoleFSMBase
{
    public Attack1FSM() : base(AnimState.Attack1, 0.6f, AnimState.Attack1Back)
    {
    }
}
