/*
 * The show animation state. Enter takes the running pet's Animator and sets ShowTrigger, and Exit
 * resets that trigger so it does not stay pending.
 */
using UnityEngine;

public class PetShowFSM : AnimationBase
{


    public PetShowFSM()
    {
    }

    public override void Enter()
    {
        BaseAnimator = SingletonNoMono<PetService>.Instance.GetRunningPet().transform.GetComponent<Animator>();
        BaseAnimator.SetTrigger("ShowTrigger");
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();

        BaseAnimator.ResetTrigger("ShowTrigger");
    }
}
