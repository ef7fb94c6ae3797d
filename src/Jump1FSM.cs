using EnumDataDef;

// Turns to the drop state once the jump starts to fall.
public class Jump1FSM : RoleFSMBase
{
    public Jump1FSM() : base(AnimState.Jump)
    {
    }

    public override void Execute()
    {
        base.Execute();
        if (Controller.moveDelta.y < 0)
        {
            Controller.GoonRunning();
        }
    }
}
