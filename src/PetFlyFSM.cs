/*
 * The fly animation state. Enter takes the running pet's Animator and sets FlyTrigger, and Exit
 * resets that trigger so it does not stay pending.
 */
using UnityEngine;
using EnumDataDef;

public class PetFlyFSM : AnimationBase
{
    public PetFlyFSM()
    {
    }

    public override void Enter()
    {
        BaseAnimator = SingletonNoMono<PetService>.Instance.GetRunningPet().transform.GetComponent<Animator>();
        BaseAnimator.SetTrigger("FlyTrigger");
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();

        BaseAnimator.ResetTrigger("FlyTrigger");
    }
}
