using UnityEngine;

// Base of the running role and the pet.
public class Entity : MonoBehaviour
{
    public int Id;

    public virtual void Init(int id)
    {
        Id = id;
    }

    public virtual void Execute()
    {
    }

    public virtual void Exit()
    {
    }
}
