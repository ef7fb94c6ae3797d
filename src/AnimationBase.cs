using UnityEngine;

// One animation state of a role or pet controller.
public class AnimationBase : MonoBehaviour
{
    public Animator BaseAnimator;

    public virtual void Enter()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual void Exit()
    {
    }
}
