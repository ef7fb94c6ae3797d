using UnityEngine;
using EnumDataDef;

// Role state: Enter sets the controller's state and the trigger named after the class
// (Attack1FSM -> "Attack1Trigger"), Exit resets it. With a run-on time the role runs on after
// it; with a back state the state turns to it halfway (the window for the next combo hit).
public class RoleFSMBase : AnimationBase
{
    protected RoleAnimController Controller;
    protected float Elapsed;
    private readonly AnimState mState;
    private readonly AnimState mBackState;
    private readonly float mRunOnTime;
    private string mTrigger;

    protected RoleFSMBase(AnimState state = AnimState.Normal, float runOnTime = 0, AnimState backState = AnimState.Normal)
    {
        mState = state;
        mRunOnTime = runOnTime;
        mBackState = backState;
    }

    public override void Enter()
    {
        Controller = GetComponent<RoleAnimController>();
        BaseAnimator = GetComponentInChildren<Animator>();
        mTrigger = GetType().Name.Replace("FSM", "Trigger");
        Elapsed = 0;
        Controller.CurAnimState = mState;
        BaseAnimator.SetTrigger(mTrigger);
    }

    public override void Execute()
    {
        base.Execute();
        Elapsed += Time.deltaTime;
        if (mBackState != AnimState.Normal && Controller.CurAnimState == mState && Elapsed >= mRunOnTime / 2)
        {
            Controller.CurAnimState = mBackState;
        }
        if (mRunOnTime > 0 && Elapsed >= mRunOnTime)
        {
            Controller.RunOn();
        }
    }

    public override void Exit()
    {
        base.Exit();
        BaseAnimator.ResetTrigger(mTrigger);
    }
}
