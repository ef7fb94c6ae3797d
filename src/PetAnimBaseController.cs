/*
 * Switches a pet between animation states. Show, Eat, Stand and Fly each fetch the matching
 * AnimationBase component from the same GameObject, adding it on first use. ChangeStateAnim then
 * exits the current state and enters the new one.
 */
using UnityEngine;
using EnumDataDef;

public class PetAnimBaseController : MonoBehaviour, IFSM
{
    private AnimationBase CurAnimation = null;

    public virtual void Enter()
    {

    }

    public virtual void Execute()
    {
      
    }

    protected virtual void FixUpdateHandler()
    {

    }

    #region PetState

    public void ChangeStateAnim(AnimationBase animation)
    {
        // On the first change there is no current state, so only Enter runs. Choosing the same
        // state again exits it and enters it again.
        if (CurAnimation != null)
        {
            CurAnimation.Exit();
        }
        CurAnimation = animation;
        CurAnimation.Enter();
    }

    public virtual void Show()
    {
        PetShowFSM petShowFSM = GetFSM<PetShowFSM>();
        ChangeStateAnim(petShowFSM);
	}

	public virtual void Eat()
	{
        PetEatFSM petEatFSM = GetFSM<PetEatFSM>();
        ChangeStateAnim(petEatFSM);
	}

	public virtual void Stand()
	{
		PetStandFSM petStandFSM = GetFSM<PetStandFSM>();
		ChangeStateAnim(petStandFSM);
	}

    public virtual void Fly()
    {
        PetFlyFSM petFlyFSM = GetFSM<PetFlyFSM>();
        ChangeStateAnim(petFlyFSM);
    }
    #endregion


    protected virtual T GetFSM<T>() where T : AnimationBase
    {
        // Each state type is kept as one component and reused on later calls.
        T result = transform.GetComponent<T>();
        if (result == null)
        {
            result = transform.gameObject.AddComponent<T>();
        }
        return result;
    }


    public void Exit()
    {

    }
}
