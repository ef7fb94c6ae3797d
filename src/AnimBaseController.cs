/*
 * Drives a runner character: Enter loads the role's config and attaches a set of AnimationBase
 * state components, and key presses (Q, Up) go through guard checks in Attack and Jump before
 * ChangeStateAnim swaps states. Jump, ground-attack and air-attack counters, CurAnimState and
 * AnimStatePile are shared by these methods to decide which state plays next. Obstacle hits take
 * HP, add invincibility time to the running role and start a timer that flashes the skin red and
 * white. Each physics step counts invincibility down and can lift the player onto layer-13 ground
 * above it. Enter has to run first, because AnimationDic, roleData and JumpValueYDic are only set
 * there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class AnimBaseController : MonoBehaviour, IFSM
{
    public CharacterController CharacterCon { get; set; }

    public AnimationBase CurAnimation;
    [HideInInspector]
    public Vector3 moveDelta;
    [HideInInspector]
    public EnumDataDef.AnimState CurAnimState;
    [HideInInspector]
    public int JumpAtkCount;
    [HideInInspector]
    public int GroundAtkCount;
    [HideInInspector]
    public int JumpCount;
    [HideInInspector]
    public bool IsGrounded;
    public bool isGotoTarget;
    public bool IsOutOfRoadDead; //因越界死亡，而不是碰撞障碍物死的！！
    /// <summary>
    /// FixUpdateHandler only probes upward while this distance is under 0.1; an unassigned
    /// RaycastHit has distance 0.
    /// </summary>
    protected RaycastHit GroundHit;
    /// <summary>
    /// Maps jump number to vertical speed; Jump reads it after incrementing JumpCount, so keys 1 to
    /// Count are needed, e.g. Count 2 means reading keys 1 and 2.
    /// </summary>
    protected Dictionary<int, float> JumpValueYDic;
    protected bool IsPlayBornEffect;

    protected RoleData roleData;

    private Color mSkinColor = Color.white;
    private SkinnedMeshRenderer mCharacterRenderer;
    private Timer mInjuryTime;
    private int mColorSwitch;

    [HideInInspector]
    public bool IsShield;
    [HideInInspector]
    protected bool mIsWin;
    /// <summary>
    /// Bit set of special-case flags, one bit per id, managed by AnimStateAdd, AnimStateCheck and
    /// AnimStateMin.
    /// </summary>
    [HideInInspector]
    public int AnimStatePile;

    //以下为重构时产生的新内容
    protected int RoleId;
    protected bool IsDownGround;
    protected RaycastHit DownGroundHit;
    protected Dictionary<string, AnimationBase> AnimationDic;
    public float CurSpeed;
    public float MaxSpeed;
    public float LerpSpeed;
    protected bool IsCreateDeadItem;
    public List<Transform> AtkEffectList;
    /// <summary>
    /// Raises the upward raycast origin 0.2 units above the transform.
    /// </summary>
    protected Vector3 rayCastOffset = new Vector3(0, 0.2f, 0);

    public virtual void Enter()
    {
        JumpAtkCount = 0;
        JumpCount = 0;
        GroundAtkCount = 0;
        IsCreateDeadItem = false;
        CurAnimation = null;
        CurAnimState = EnumDataDef.AnimState.Normal;
        IsPlayBornEffect = false;
        JumpValueYDic = ConfigDataT<RoleData>.dataMap[RoleId].jumpCountY;
        // Each Enter restarts at full speed.
        CurSpeed = MaxSpeed;

        // May be null; every tint change below checks it first.
        mCharacterRenderer = transform.GetComponentInChildren<SkinnedMeshRenderer>();
        roleData = ConfigDataT<RoleData>.dataMap[RoleId];
        AtkEffectList = new List<Transform>();

        // Every call adds a new set of state components to the GameObject, so the previous call's
        // set is destroyed first.
        if (AnimationDic != null) foreach (AnimationBase old in AnimationDic.Values) Destroy(old);
        // The string keys are what every state change looks up; a key that is absent throws
        // KeyNotFoundException, and only Win checks with ContainsKey.
        AnimationDic = new Dictionary<string, AnimationBase>();
        AnimationDic.Add("Attack1FSM", gameObject.AddComponent<Attack1FSM>());
        AnimationDic.Add("BehitFSM", gameObject.AddComponent<BehitFSM>());
        AnimationDic.Add("BornFSM", gameObject.AddComponent<BornFSM>());
        AnimationDic.Add("Drop1FSM", gameObject.AddComponent<Drop1FSM>());
        AnimationDic.Add("Drop2FSM", gameObject.AddComponent<Drop2FSM>());
        AnimationDic.Add("Jump1FSM", gameObject.AddComponent<Jump1FSM>());
        AnimationDic.Add("Jump2FSM", gameObject.AddComponent<Jump2FSM>());
        AnimationDic.Add("KeepRunFSM", gameObject.AddComponent<KeepRunFSM>());
        AnimationDic.Add("LoseFSM", gameObject.AddComponent<LoseFSM>());
        AnimationDic.Add("RebornFSM", gameObject.AddComponent<RebornFSM>());
        AnimationDic.Add("ShowFSM", gameObject.AddComponent<ShowFSM>());
        AnimationDic.Add("StartRunFSM", gameObject.AddComponent<StartRunFSM>());
        AnimationDic.Add("WinFSM", gameObject.AddComponent<WinFSM>());
        AnimationDic.Add("Attack2FSM", gameObject.AddComponent<Attack2FSM>());
        AnimationDic.Add("Attack3FSM", gameObject.AddComponent<Attack3FSM>());
        AnimationDic.Add("DeDashFSM", gameObject.AddComponent<DeDashFSM>());
    }

    /// <summary>
    /// Exits the current state before entering the new one; passing the current state again exits
    /// and re-enters it.
    /// </summary>
    public void ChangeStateAnim(AnimationBase animation)
    {
        if (CurAnimation != null)
        {
            CurAnimation.Exit();
        }
        CurAnimation = animation;
        CurAnimation.Enter();
    }

    /// <summary>
    /// 设置特判
    /// 目前有
    /// 0 没改变控制器方向时，不改状态
    /// 1 禁止跑步
    /// </summary>
    /// <param name="id"></param>
    public void AnimStateAdd(int id)
    {
        // Sets bit id: pile 0 with id 1 becomes 2, and adding an id that is already set changes
        // nothing.
        this.AnimStatePile = this.AnimStatePile | (1 << id);
    }

    /// <summary>
    /// 检查特判
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool AnimStateCheck(int id)
    {
        // True when bit id is set; Attack uses id 5 to refuse attacks.
        return (this.AnimStatePile & (1 << id)) > 0;
    }

    /// <summary>
    /// 移除特判
    /// </summary>
    /// <param name="id"></param>
    public void AnimStateMin(int id)
    {
        // Clears bit id and leaves the other bits as they are.
        this.AnimStatePile = this.AnimStatePile & ~(1 << id);
    }

    #region Virtual Method

    public virtual void Execute()
    {
    }

    public virtual void GoonRunning()
    {
        // Only airborne characters switch to a drop state; with JumpCount 0 nothing changes.
        if (!IsGrounded)
        {
            if (JumpCount == 1)
            {
                ChangeStateAnim(AnimationDic["Drop1FSM"]);
            }
            else if (JumpCount > 1)
            {
                ChangeStateAnim(AnimationDic["Drop2FSM"]);
            }
        }
    }


    public virtual void TouchObstacle(bool beHit, int hp = 0)
    {
        // While the running role's invincibility is above zero, every contact is ignored,
        // including shield use.
        if (SingletonNoMono<RoleService>.Instance.GetRunningRole().InvincibleTime > 0)
        {
            return;
        }
        if (beHit)
        {
            // A shield absorbs the hit with no HP loss, no invincibility and no flash.
            if (this.IsShield)
            {
                SingletonNoMono<RoleService>.Instance.GetRunningRole().CancelShield();
            }
            else
            {
                GameData.Instance.MinusHp(hp);
                this.Behit();

                // The global value is in milliseconds, e.g. 1500 becomes 1.5 seconds.
                float invincibleTime = SingletonNoMono<GameGlobalData>.Instance.roleInvincibleTime * (1f/1000f);
                // Added to any time still left, so hits stack invincibility.
                SingletonNoMono<RoleService>.Instance.GetRunningRole().InvincibleTime += invincibleTime;
                // After the first hit the existing timer is only Reset, not recreated with the new
                // invincibleTime.
                if (mInjuryTime != null)
                {
                    mInjuryTime.Reset();
                }
                else
                {
                    // Ends with BeHitFlash and calls FlashSkin every 0.1 s; the timer only
                    // advances through Update below.
                    mInjuryTime = Timer.CreateTimer(invincibleTime, this.BeHitFlash, null);
                    mInjuryTime.SetIntervalCallback(0.1f, this.FlashSkin);
                }
                if (null != mCharacterRenderer)
                {
                    // Starts red with switch 0, so the first FlashSkin tick turns the skin white.
                    mColorSwitch = 0;
                    mSkinColor = Color.red;
                    mCharacterRenderer.material.SetColor("_Color", mSkinColor);
                    ScreenEffectManager.Instance.CreateScreenEffect(10003);
                }
            }
        }
    }

    private void BeHitFlash(ParamTable table)
    {
        if (null != mCharacterRenderer)
        {
            // Final restore to white when the invincibility timer ends.
            mColorSwitch = 1;
            mSkinColor = Color.white;
            mCharacterRenderer.material.SetColor("_Color", mSkinColor);
        }
    }
    private void FlashSkin(ParamTable table)
    {
        if (null != mCharacterRenderer)
        {
            // Toggles 0/1; red has r = 1, so setting g and b to 1 gives white and to 0 gives red
            // again.
            mColorSwitch = (mColorSwitch + 1) % 2;
            mSkinColor.g = mColorSwitch;
            mSkinColor.b = mColorSwitch;
            mCharacterRenderer.material.SetColor("_Color", mSkinColor);
        }
    }
    private void FixedUpdate()
    {
        // After Win, invincibility no longer counts down and the role position is no longer
        // forced.
        if (mIsWin)
        {
            return;
        }

        FixUpdateHandler();
    }

    protected virtual void FixUpdateHandler()
    {
        if (SingletonNoMono<RoleService>.Instance.GetRunningRole() == null)
        {
            return;
        }

        if (SingletonNoMono<RoleService>.Instance.GetRunningRole().InvincibleTime > 0)
        {
            // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep.
            SingletonNoMono<RoleService>.Instance.GetRunningRole().InvincibleTime -= Time.deltaTime;
        }

        if(GroundHit.distance<0.1f)
        {
            // Casts straight up with unlimited range against layer 13 only; a hit moves the
            // player's y up to the ground above.
            IsDownGround = Physics.Raycast(transform.position + rayCastOffset, Vector3.up, out DownGroundHit, float.MaxValue, 1 << 13);
            if (IsDownGround)
            {
                GameData.Instance.Player.position = new Vector3(GameData.Instance.Player.position.x, DownGroundHit.point.y, GameData.Instance.Player.position.z);
            }
        }

        // Runs every physics step, pinning the running role's local position to GameData.RolePos.
        SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.localPosition = GameData.Instance.RolePos;
    }

    public virtual void CreateDeadItems()
    {
        if (IsCreateDeadItem)
        {
            return;
        }
        // The IsCreateDeadItem guard turns repeated calls into no-ops until Reborn clears it, so
        // only one delayed UpdateProperty is queued per death.
        Invoke("UpdateProperty", 3.0f);
        GameData.Instance.IsLose = true;
        IsCreateDeadItem = true;

        Lose();
    }

    protected virtual void UpdateProperty()
    {
        PropTotalInfo propTotalInfo = new PropTotalInfo(3021, Vector3.zero, 0, EnumDataDef.GameOtherInfo.ModeBarInfo, EnumDataDef.GameOtherInfo.Magnet);
        PropManager.Instance.PropDetailItem(propTotalInfo);
        // Cancels any remaining pending invokes of this method.
        CancelInvoke("UpdateProperty");
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(this.transform.position + Vector3.up, this.transform.position + 100 * Vector3.right);
        // Subtracting 100 times down draws upward, showing the ground probe from FixUpdateHandler.
        Gizmos.DrawLine(transform.position + new Vector3(0, 0.2f, 0), transform.position - 100 * Vector3.down);
    }

    void Update()
    {
        // Read before GameUpdate and used to advance the injury flash timer.
        float delta = Time.deltaTime;
        GameUpdate();

        if (mInjuryTime != null)
        {
            mInjuryTime.Update(delta);
        }
    }

    protected virtual void GameUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Attack();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Jump();
        }
    }



    /// <summary>
    /// 攻击检测
    /// </summary>
    /// <returns></returns>
    public virtual void Attack()
    {
        // Special-case id 5 blocks all attacks.
        if (this.AnimStateCheck(5))
        {
            return;
        }
        if (CurAnimState==EnumDataDef.AnimState.Dash)
        {
            return;
        }
        if (GameData.Instance.IsWin)
        {
            return;
        }
        if (CurAnimState == EnumDataDef.AnimState.SkillState)
        {
            return;
        }
        if (!Camera.main.GetComponent<SmoothFollow>().IsCameraMove)
        {
            return;
        }
        if (GameData.Instance.IsLose)
        {
            return;
        }
        if (isGotoTarget)
        {
            return;
        }
        // No attack starts while an attack state is active; the combo continues from the
        // Attack1Back and Attack2Back states through VerifyJumpAttack.
        if (CurAnimState == EnumDataDef.AnimState.Attack1 || CurAnimState == EnumDataDef.AnimState.Attack2 || CurAnimState == EnumDataDef.AnimState.Attack3)
        {
            return;
        }

        // Called before the air-attack limit check, so even a rejected air attack runs it.
        GameSceneManager.Instance.GameContinue();

        if (!VerifyJumpAttack())
        {
            return;
        }

        Transform curEffectTran = null;
        // Stage comes from GroundAtkCount; a value outside 0 to 2 plays nothing and passes a null
        // curEffectTran to the bigger-effect calls.
        switch (GroundAtkCount)
        {
            case 0:
                {
                    curEffectTran = EffectManager.Instance.PlayEffect(transform, roleData.effect["atk1"], false, true);
                    // Only the first effect created for each stage is kept, so the list grows to
                    // at most three and holds one entry per stage.
                    if (AtkEffectList.Count <= 0)
                    {
                        AtkEffectList.Add(curEffectTran);
                    }
                    ChangeStateAnim(AnimationDic["Attack1FSM"]);
                    if (roleData.audio.ContainsKey("attack1"))
                    {
                        AudioManager.Instance.PlayAudio(roleData.audio["attack1"], transform, false, false, EnumDataDef.AudioType.Sound);
                    }
                }
                break;
            case 1:
                {
                    curEffectTran = EffectManager.Instance.PlayEffect(transform, roleData.effect["atk2"], false, true);
                    if (AtkEffectList.Count == 1)
                    {
                        AtkEffectList.Add(curEffectTran);
                    }
                    ChangeStateAnim(AnimationDic["Attack2FSM"]);
                    if (roleData.audio.ContainsKey("attack2"))
                    {
                        AudioManager.Instance.PlayAudio(roleData.audio["attack2"], transform, false, false, EnumDataDef.AudioType.Sound);
                    }
                }
                break;
            case 2:
                {
                    curEffectTran = EffectManager.Instance.PlayEffect(transform, roleData.effect["atk3"], false, true);
                    if (AtkEffectList.Count == 2)
                    {
                        AtkEffectList.Add(curEffectTran);
                    }
                    ChangeStateAnim(AnimationDic["Attack3FSM"]);
                    if (roleData.audio.ContainsKey("attack3"))
                    {
                        AudioManager.Instance.PlayAudio(roleData.audio["attack3"], transform, false, false, EnumDataDef.AudioType.Sound);
                    }
                }
                break;
        }
        // With groundAtkCount 3, the third attack leaves 3 here, and VerifyJumpAttack resets it to
        // 0 on the next press.
        GroundAtkCount++;
        if (SingletonNoMono<RoleService>.Instance.GetRunningRole().biggerTime > 0)
        {//大变身特效
            EffectManager.Instance.SetBiggerEffect(curEffectTran, roleData.multiple);
        }
        else
        {
            EffectManager.Instance.RecoverBigger(curEffectTran);
        }
    }

    /// <summary>
    /// 不在跳跃中的类型，不能再跳跃攻击！
    /// </summary>
    /// <returns></returns>
    private bool VerifyJumpAttack()
    {
        // In this method, any state other than Attack1Back or Attack2Back keeps the count; after
        // attack 1 returns to Normal, the next press still plays stage 2.
        if (GroundAtkCount >= ConfigDataT<RoleData>.dataMap[RoleId].groundAtkCount)
        {//轮着攻击结束
            GroundAtkCount = 0;
        }
        else if (CurAnimState == EnumDataDef.AnimState.Attack1Back)
        {//第二段攻击
            GroundAtkCount = 1;
        }
        else if (CurAnimState == EnumDataDef.AnimState.Attack2Back)
        {//第三段攻击
            GroundAtkCount = 2;
        }
        // Ground attacks are always allowed once the checks above pass.
        if (JumpCount == 0)
        {
            return true;
        }
        // Air attacks are counted up to the role's jumpAttackCount; in this class only Enter
        // resets JumpAtkCount.
        if (JumpAtkCount < ConfigDataT<RoleData>.dataMap[RoleId].jumpAttackCount)
        {
            JumpAtkCount++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 跳跃检测
    /// </summary>
    /// <returns></returns>
    public virtual void Jump()
    {
        if (GameData.Instance.IsWin)
        {
            return;
        }
        if (!Camera.main.GetComponent<SmoothFollow>().IsCameraMove)
        {
            return;
        }
        if (GameData.Instance.IsLose)
        {
            return;
        }
        if (isGotoTarget)
        {
            return;
        }
        if (CurAnimState == EnumDataDef.AnimState.SkillState)
        {
            return;
        }

        // Set before the jump limit check, so a press with no jumps left still switches
        // CurAnimState to Jump.
        CurAnimState = EnumDataDef.AnimState.Jump;
        if (PetSkillUtil.IsHasSkill(52004))
        {
            // Bonus score is the player's Credit times the current pet's value for skill 52004.
            int addScore = DataCenter.Instance.PlayerData.Credit * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[52004];
            GameData.Instance.AddScore(addScore);
        }

        // With two entries, JumpCount 0 gives the first jump and 1 gives the second; at 2, further
        // presses do nothing.
        if (JumpCount < JumpValueYDic.Count)
        {
            if (JumpCount == 0)
            {
                ChangeStateAnim(AnimationDic["Jump1FSM"]);
                if (roleData.audio.ContainsKey("jump"))
                {
                    AudioManager.Instance.PlayAudio(roleData.audio["jump"], transform, false, false, EnumDataDef.AudioType.Sound);
                }

                GameData.Instance.SingleJumprNum += 1;
                EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Jump, 1);
            }
            else if (JumpCount >= 1)
            {
                ChangeStateAnim(AnimationDic["Jump2FSM"]);
                if (roleData.audio.ContainsKey("jump"))
                {
                    AudioManager.Instance.PlayAudio(roleData.audio["jump"], transform, false, false, EnumDataDef.AudioType.Sound);
                }

                EffectManager.Instance.PlayEffect(transform, EffectNameDef.DoubleJump, false, true);

                GameData.Instance.MultJumprNum += 1;

                EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.DoubleJump, 1);
            }
            JumpCount++;

            // Reads the new count's entry, e.g. the first jump reads key 1.
            moveDelta.y = JumpValueYDic[JumpCount];
        }
    }
    /// <summary>
    /// 速度冲刺
    /// </summary>
    /// <returns></returns>
    public virtual void Dash()
    {

    }
    /// <summary>
    /// 速度结束
    /// </summary>
    /// <returns></returns>
    public virtual void DeDash()
    {
        // Throws if called after Exit, since Exit empties AnimationDic.
        ChangeStateAnim(AnimationDic["DeDashFSM"]);
    }

    public virtual void Behit()
    {
        // HP has already been taken by TouchObstacle before this call; these guards only skip the
        // sound and hit state.
        if (CurAnimState == EnumDataDef.AnimState.SkillState)
        {
            return;
        }
        if (GameData.Instance.IsLose)
        {
            return;
        }
        if (roleData.audio.ContainsKey("behit"))
        {
            AudioManager.Instance.PlayAudio(roleData.audio["behit"], transform, false, false, EnumDataDef.AudioType.Sound);
        }
        CurAnimState = EnumDataDef.AnimState.Behit;
        ChangeStateAnim(AnimationDic["BehitFSM"]);
    }

    public virtual void Reborn()
    {
        // Clearing both flags lets a later death run CreateDeadItems again.
        IsCreateDeadItem = false;
        GameData.Instance.IsLose = false;
        StartRun();
    }
    /// <summary>
    /// 正常跑
    /// </summary>
    public virtual void Show()
    {

        ChangeStateAnim(AnimationDic["ShowFSM"]);
    }

    /// <summary>
    /// 人物胜利表演
    /// </summary>
    public virtual void Win()
    {
        // Stops horizontal movement and makes FixedUpdate skip FixUpdateHandler from now on.
        mIsWin = true;
        moveDelta.x = 0;
        if (AnimationDic.ContainsKey("WinFSM"))
        {
            ChangeStateAnim(AnimationDic["WinFSM"]);
        }
    }

    /// <summary>
    /// 玩家开始游戏时，开始跑
    /// </summary>
    public virtual void  StartRun()
    {
        ChangeStateAnim(AnimationDic["StartRunFSM"]);
    }

    public virtual void Lose()
    {
        if (roleData.audio.ContainsKey("lose"))
        {
            AudioManager.Instance.PlayAudio(roleData.audio["lose"], transform, false, false, EnumDataDef.AudioType.Sound);
        }
        ChangeStateAnim(AnimationDic["LoseFSM"]);
    }

    public virtual void PlayMagic1()
    {
    }
    public virtual void PlayMagic2()
    {
    }
    public virtual void PlayMagic3()
    {
    }
    public virtual void GoPath(Vector3[] pathPoints, float time)
    {
    }
    public virtual void StopGoPath()
    {
    }



    public virtual void Exit()
    {
        // Only empties the lookup; every state change by key fails until Enter rebuilds it.
        AnimationDic.Clear();
    }



    #endregion
}
