/*
 * A pickup that pays out once per Init and then goes back to the item pool. GetItem returns early
 * unless the pickup is armed and not yet triggered; it then adds the value for its id and FlyID
 * through GameCommand and calls Recycle. Recycle clears the fly target, leaves the parent section
 * and despawns the pickup. AddWingAndFly aims it at the running role, and Update then waits out
 * the delay, closes in with growing speed and collects it within 0.1 units.
 */
using UnityEngine;

// A pickup: collected once, then back to ItemPool. It can fly to a target until collected.
public class PropsBase : ItemBase
{
    protected bool mInit;
    protected bool mTrigger;
    /// <summary>
    /// Stored by AddWingAndFly and passed along with id when the pickup is collected.
    /// </summary>
    protected int FlyID;
    protected string mSectionID;
    protected int mItemIndex;

    private Transform mFlyTarget;
    private float mFlyDelay;
    private float mFlyAccel;
    private float mFlySpeed;

    #region Collect

    public override void Init()
    {
        base.Init();
        mInit = true;
        mTrigger = false;
        mFlyTarget = null;
        // Reset here so a reused pickup starts its next flight from rest, because UseAbsorbAnim
        // leaves the speed as it is.
        mFlySpeed = 0;
    }

    public override void GetItem()
    {
        if (!mInit || mTrigger)
        {
            return;
        }
        mTrigger = true;
        GameCommand.AddValueByPropID(id, FlyID);
        Recycle(true);
    }

    public void Recycle(bool leaveSection)
    {
        mFlyTarget = null;
        if (leaveSection && pParentSection != null)
        {
            pParentSection.RemoveItem(this);
            SetParentSection(null);
        }
        SpawnManager.Instance.DespawnItem(transform);
    }

    public void SetDetailInfo(string sectionId, int itemIndex)
    {
        mSectionID = sectionId;
        mItemIndex = itemIndex;
    }

    #endregion

    #region Fly

    public void AddWingAndFly(int flyId)
    {
        FlyID = flyId;
        Role role = RoleService.Instance.GetRunningRole();
        if (role != null)
        {
            UseAbsorbAnim(role.transform, 0, 10);
        }
    }

    public void UseAbsorbAnim(Transform target, float delay, float speed)
    {
        mFlyTarget = target;
        mFlyDelay = delay;
        // Acceleration is ten times speed: AddWingAndFly's 10 gives 100 units/s², so the speed
        // reaches 50 units/s after half a second.
        mFlyAccel = speed * 10f;
    }

    protected void Update()
    {
        if (mFlyTarget == null)
        {
            return;
        }
        if (mFlyDelay > 0)
        {
            mFlyDelay -= Time.deltaTime;
            return;
        }
        // The speed keeps growing, so the prop catches a target at any run speed.
        mFlySpeed += mFlyAccel * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, mFlyTarget.position, mFlySpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, mFlyTarget.position) < 0.1f)
        {
            GetItem();
        }
    }

    #endregion
}
