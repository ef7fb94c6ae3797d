/*
 * The running role entity. Init clears the power-up timers and initialises the RoleAnimController,
 * then Execute runs the entity tick and GameUpdate counts biggerTime down. Shield, reborn and win
 * calls go to the controller. The power-up hooks do nothing here, so subclasses override them.
 */
using UnityEngine;

// The running role; its view carries the RoleAnimController (MaxSpeed set there).
public class Role : Entity
{
    public AnimBaseController AnimController;
    public float InvincibleTime { get; set; }
    protected float dashTime;
    public float biggerTime;

    public override void Init(int roleId)
    {
        base.Init(roleId);
        InvincibleTime = dashTime = biggerTime = 0;
        // Added when the prefab has none, so AnimController is set after every Init.
        RoleAnimController controller = GetComponent<RoleAnimController>();
        if (controller == null)
        {
            controller = gameObject.AddComponent<RoleAnimController>();
        }
        AnimController = controller;
        controller.Init(roleId);
    }

    public override void Execute()
    {
        base.Execute();
        GameUpdate();
    }

    protected virtual void GameUpdate()
    {
        if (biggerTime > 0)
        {
            biggerTime -= Time.deltaTime;
        }
    }

    public void CancelShield()
    {
        AnimController.IsShield = false;
        AnimController.AnimStateMin(11);
    }

    public void Reborn()
    {
        AnimController.Reborn();
    }

    public virtual void Magnet(int itemId)
    {
    }

    public virtual void Dash(int itemId)
    {
    }

    public virtual void TimeDash(float timeMs)
    {
    }

    public virtual void DeDash()
    {
    }

    public virtual void MagicWand(int itemId)
    {
    }

    public virtual void Win()
    {
        AnimController.Win();
    }
}
