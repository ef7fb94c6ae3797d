/*
 * The eat animation state. Enter takes the running pet's Animator and sets EatTrigger, and Exit
 * resets that trigger so it does not stay pending.
 */
using UnityEngine;
using EnumDataDef;

public class PetEatFSM : AnimationBase
{
	public PetEatFSM()
	{
	}

    public override void Enter()
    {
        BaseAnimator = SingletonNoMono<PetService>.Instance.GetRunningPet().transform.GetComponent<Animator>();
        BaseAnimator.SetTrigger("EatTrigger");
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();
		
		BaseAnimator.ResetTrigger("EatTrigger");
    }
}
