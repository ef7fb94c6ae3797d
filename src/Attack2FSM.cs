using EnumDataDef;

public class Attack2FSM : RoleFSMBase
{
    public Attack2FSM() : base(AnimState.Attack2, 0.6f, AnimState.Attack2Back)
    {
    }
}
