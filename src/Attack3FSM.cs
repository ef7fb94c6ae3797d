using EnumDataDef;

public class Attack3FSM : RoleFSMBase
{
    /// <summary>
    /// Unlike Attack1 and Attack2, this passes no back state.
    /// </summary>
    public Attack3FSM() : base(AnimState.Attack3, 0.5f)
    {
    }
}
