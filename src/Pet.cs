/*
 * A pet that follows the player. Init records the pet's position and makes sure it has a
 * PetAnimBaseController. Each Execute eases that position toward a fixed offset from the player.
 * The height follows either the player or the ground, depending on IsGotoTarget. Show, Eat, Stand
 * and Fly pass straight to the controller, and Exit returns the pet to CharaterPool.
 */
using UnityEngine;
using PathologicalGames;

public class Pet : Entity 
{
	public PetAnimBaseController PetAnimController = null;
    public bool IsGotoTarget = false;

    private Vector3 PetPos;

	public Pet()
		: base()
	{

	}

	public override void Init(int petId)
	{
        base.Init(petId);
		Id = petId;

        // PetPos holds the smoothed position, and Execute writes it back to the transform every
        // frame.
        PetPos = transform.position;
        PetAnimController = transform.GetComponent<PetAnimBaseController>();
		if (PetAnimController == null)
		{
			PetAnimController = gameObject.AddComponent<PetAnimBaseController>();
		}

        PetAnimController.Enter();
	}

	public override void Execute()
	{
		base.Execute();

        // The lerp factor is 8 times deltaTime. At 60 fps, about 0.13 of the remaining gap closes
        // each frame, and Mathf.Lerp clamps any factor above 1 to a snap.
        PetPos.x = Mathf.Lerp(PetPos.x, GameData.Instance.Player.position.x - 1.5f, 8f * Time.deltaTime);
        PetPos.z = Mathf.Lerp(PetPos.z, GameData.Instance.Player.position.z - 2.6f, 8f * Time.deltaTime);

        // When the flag is set, the height follows the player's y; otherwise it follows the
        // ground's y. The same 1.96 offset applies in both cases.
        if (IsGotoTarget)
        {
            PetPos.y = Mathf.Lerp(PetPos.y, GameData.Instance.Player.position.y + 1.96f, 8f * Time.deltaTime);
            transform.position = PetPos;
        }
        else
        {
            PetPos.y = Mathf.Lerp(PetPos.y, GameData.Instance.HitGroundY + 1.96f, 8f * Time.deltaTime);
            transform.position = PetPos;
        }
	}

    public virtual void Show()
    {
        PetAnimController.Show();
    }

	public virtual void Eat()
	{
		PetAnimController.Eat();
	}

	public virtual void Stand()
	{
        PetAnimController.Stand();
	}

    public virtual void Fly()
    {
        PetAnimController.Fly();
    }

	public override	void Exit()
	{
		base.Exit();
		MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("CharaterPool", transform);
        PetAnimController.Exit();
    }
}
