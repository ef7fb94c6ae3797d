using UnityEngine;

// The role's controller: runs the Player root forward, jumps and falls, lands on HitGroundY and
// follows spring paths.
public class RoleAnimController : AnimBaseController
{
    public float Gravity = 30f;

    private Vector3[] mPath;
    private Vector3 mPathStart;
    private float mPathTime;
    private float mPathElapsed;

    public void Init(int roleId)
    {
        RoleId = roleId;
        // A pooled role may come back from a won or unfinished run.
        mIsWin = IsShield = isGotoTarget = IsGrounded = false;
        AnimStatePile = 0;
        moveDelta = Vector3.zero;
        Enter();
    }

    #region Running

    protected override void FixUpdateHandler()
    {
        base.FixUpdateHandler();
        GameData data = GameData.Instance;
        if (!data.IsPlaying || data.IsLose || data.Player == null)
        {
            return;
        }
        float dt = Time.deltaTime;
        if (isGotoTarget)
        {
            FollowPath(data.Player, dt);
            return;
        }

        // A wooden box holds the run while the hero is stuck in it (WoodenBoxObs sets StuckState).
        moveDelta.x = data.StuckState == 1 ? 0 : CurSpeed;
        moveDelta.y -= Gravity * dt;
        Vector3 pos = data.Player.position + moveDelta * dt;
        // Ground the base step has just lifted the hero onto holds it like HitGroundY.
        float groundY = IsDownGround ? Mathf.Max(data.HitGroundY, data.Player.position.y) : data.HitGroundY;
        bool wasAirborne = !IsGrounded;
        IsGrounded = pos.y <= groundY;
        if (IsGrounded)
        {
            pos.y = groundY;
            moveDelta.y = 0;
            JumpCount = 0;
            JumpAtkCount = 0;
            if (wasAirborne)
            {
                ChangeStateAnim(AnimationDic["KeepRunFSM"]);
            }
        }
        data.Player.position = pos;
        data.Distance += moveDelta.x * dt;
    }

    // AnimBaseController.Update runs GameUpdate every frame; the current state ticks there.
    protected override void GameUpdate()
    {
        base.GameUpdate();
        Execute();
    }

    public override void Execute()
    {
        if (CurAnimation != null)
        {
            CurAnimation.Execute();
        }
    }

    // After a timed state: run on the ground, else drop.
    public void RunOn()
    {
        if (IsGrounded)
        {
            ChangeStateAnim(AnimationDic["KeepRunFSM"]);
        }
        else
        {
            GoonRunning();
        }
    }

    public override void Dash()
    {
        CurAnimState = EnumDataDef.AnimState.Dash;
    }

    #endregion

    #region Path

    public override void GoPath(Vector3[] pathPoints, float time)
    {
        mPath = pathPoints;
        mPathTime = time;
        mPathElapsed = 0;
        mPathStart = GameData.Instance.Player.position;
        moveDelta.y = 0;
        isGotoTarget = true;
        IsGrounded = false;
        SetPetGotoTarget(true);
    }

    public override void StopGoPath()
    {
        isGotoTarget = false;
        SetPetGotoTarget(false);
    }

    // Equal time for each leg: start -> P1 -> P2 ...; the end of the time ends on the last point.
    private void FollowPath(Transform player, float dt)
    {
        mPathElapsed += dt;
        int count = mPath.Length;
        if (mPathElapsed >= mPathTime || count == 0)
        {
            if (count > 0)
            {
                player.position = mPath[count - 1];
            }
            StopGoPath();
            return;
        }
        float f = mPathElapsed / mPathTime * count;
        int i = (int)f;
        Vector3 from = i == 0 ? mPathStart : mPath[i - 1];
        player.position = from + (mPath[i] - from) * (f - i);
    }

    private void SetPetGotoTarget(bool on)
    {
        Pet pet = PetService.Instance.GetRunningPet();
        if (pet != null)
        {
            pet.IsGotoTarget = on;
        }
    }

    #endregion
}
