/*
 * The stand animation state. Enter takes the running pet's Animator and sets StandTrigger, and
 * Exit resets that trigger so it does not stay pending.
 */
using UnityEngine;

public class PetStandFSM : AnimationBase
{


    public PetStandFSM()
    {
    }

    public override void Enter()
    {
        BaseAnimator = SingletonNoMono<PetService>.Instance.GetRunningPet().transform.GetComponent<Animator>();
        BaseAnimator.SetTrigger("StandTrigger");
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();
		
		BaseAnimator.ResetTrigger("StandTrigger");
    }
}
