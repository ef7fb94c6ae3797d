/*
 * Player role that runs three timed power-ups: magnet, dash and magic wand. Each power-up shows a
 * child trigger box, starts a Timer whose callback undoes it, and adds an AnimController state
 * (10, 5 or 12) that the end callback removes with AnimStateMin. GameUpdate advances all three
 * timers each frame, so an effect can only end while GameUpdate runs. Init must run first, since
 * every power-up method uses the child boxes it looks up.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 主角类
/// </summary>
	
public class ZhuzhuXia : Role
{
	
	/// <summary>
	/// 磁铁效果
	/// </summary>
	private Transform MagnetTrans;

	/// <summary>
	/// 魔杖效果
	/// </summary>
	private Transform MagicWandTrans;

	/// <summary>
	/// 飞天磁铁效果
	/// </summary>
	private Transform FlyMagnetTrans;

    public float magnetTime;
    private Transform MangnetParticle;
    private Timer MagnetTimer;

    private Transform DashEffect;
	public Timer DashTimer;

	private float magicWandTime;
	private Timer MagicWandTimer;

	/// <summary>
	/// 初始化
	/// </summary>
	public override void Init(int roleId)
	{
	    this.transform.parent.localPosition = new Vector3(7f, 5f, 0);

        base.Init(roleId);

		// Each child box must exist under this transform; all three start hidden and are shown
		// only while their power-up is active.
		MagnetTrans = this.transform.FindChild("MagnetBox");
		MagnetTrans.gameObject.SetActive(false);
		MagicWandTrans = this.transform.FindChild("MagicWandBox");
		MagicWandTrans.gameObject.SetActive(false);
		FlyMagnetTrans = this.transform.FindChild("FlyMagnetBox");
		FlyMagnetTrans.gameObject.SetActive(false);


	}

	/// <summary>
	/// 更新
	/// </summary>
	protected override void GameUpdate()
	{


		base.GameUpdate();

		if (DashTimer != null)
		{
			DashTimer.Update(Time.deltaTime);
		}
		if (MagicWandTimer!=null)
		{
			MagicWandTimer.Update(Time.deltaTime);
		}
		if (MagnetTimer != null)
		{
			MagnetTimer.Update(Time.deltaTime);
		}
        // Key D starts a dash with item 10006 on the running role.
        if (Input.GetKeyDown(KeyCode.D))
	    {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().Dash(10006);

        }
	}
	/// <summary>
	/// 磁铁
	/// </summary>
	public override void Magnet(int itemId)
	{
	    // States 8 and 5 block the magnet, and the use counter and task message are sent only
	    // after this check.
	    if (AnimController.AnimStateCheck(8) || AnimController.AnimStateCheck(5))
	        return;
		GameData.Instance.MagnetUseNum += 1;
		EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MagnetCnt, 1);
		// If state 10 is already set, the box, sound and particle are not started again; only the
		// time and timer renew.
		if (!AnimController.AnimStateCheck(10))
		{
			MagnetTrans.gameObject.SetActive(true);
			AudioManager.Instance.PlayAudio("item_magnet", this.transform, true, false, EnumDataDef.AudioType.Sound);
			MangnetParticle = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, EffectNameDef.Magnet, true);
		}
		// basisTime is scaled by 0.001, so 8000 gives a magnetTime of 8.
		magnetTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;
		if (PetSkillUtil.IsHasSkill(52007))
		{
			// Pet skill 52007 adds its value per thousand of the time, cut to whole seconds: 8
			// with value 250 adds (int)2.0 = 2, while value 100 adds (int)0.8 = 0.
			magnetTime += (int)(magnetTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[52007] * 0.001f);
		}
	    // This replaces MagnetTimer, so GameUpdate no longer advances any earlier magnet timer.
	    MagnetTimer = Timer.CreateTimer(magnetTime, MagnetOver);

		AnimController.AnimStateAdd(10);

	}

    private void MagnetOver(ParamTable pt)
	{
		// Undoes what Magnet set up and zeroes magnetTime.
		MonoSingleton<EffectManager>.Instance.StopEffect(MangnetParticle);
		magnetTime = 0;
		MagnetTrans.gameObject.SetActive(false);
		AudioManager.Instance.StopAudio("item_magnet");
		AnimController.AnimStateMin(10);

	}

	/// <summary>
	/// 飞天磁铁
	/// </summary>
	public override void Dash(int itemId)
	{

	    // Only state 8 blocks a dash; an active shield (state 11) is cancelled on the running role
	    // first.
	    if (AnimController.AnimStateCheck(8))
	        return;
		GameData.Instance.FlyUseNum += 1;
		EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SprintCnt, 1);
		if (AnimController.AnimStateCheck(11))
		{
			SingletonNoMono<RoleService>.Instance.GetRunningRole().CancelShield();
		}
		// A dash that is already running keeps its box and effect, and only its time and timer are
		// renewed.
		if (!AnimController.AnimStateCheck(5))
		{
			FlyMagnetTrans.gameObject.SetActive(true);
			AnimController.Dash();

			DashEffect = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, EffectNameDef.Dash, true);
		}
		dashTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;
		// InvincibleTime gets the base time before the pet bonus, so the bonus lengthens the dash
		// but not the invincibility.
		InvincibleTime += dashTime;
		if (PetSkillUtil.IsHasSkill(52006))
		{
			dashTime += (int)(dashTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[52006] * 0.001f);
		}
	    DashTimer = Timer.CreateTimer(dashTime, DashOver);

        AnimController.AnimStateAdd(5);
	}

    private void DashOver(ParamTable pt)
	{
		DeDash();
	}

	/// <summary>
	/// Same steps as Dash, but the duration comes from the argument, scaled by 0.001, instead of
	/// from PropData.
	/// </summary>
	public override void TimeDash(float time)
	{
	    if (AnimController.AnimStateCheck(8))
	        return;
		GameData.Instance.FlyUseNum += 1;
		EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SprintCnt, 1);
		if (AnimController.AnimStateCheck(11))
		{
			SingletonNoMono<RoleService>.Instance.GetRunningRole().CancelShield();
		}
		if (!AnimController.AnimStateCheck(5))
		{
			FlyMagnetTrans.gameObject.SetActive(true);
			AnimController.Dash();

			DashEffect = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, EffectNameDef.Dash, true);
		}
		dashTime = time * 0.001f;
		InvincibleTime += dashTime;
		if (PetSkillUtil.IsHasSkill(52006))
		{
			dashTime += (int)(dashTime * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[52006] * 0.001f);
		}
	    DashTimer = Timer.CreateTimer(dashTime, DashOver);

		AnimController.AnimStateAdd(5);
	}

	/// <summary>
	/// Called by DashOver when DashTimer fires; clears dashTime, hides the box, stops the effect
	/// and removes state 5.
	/// </summary>
	public override void DeDash()
	{
		dashTime = 0;
		AnimController.DeDash();
		FlyMagnetTrans.gameObject.SetActive(false);
		MonoSingleton<EffectManager>.Instance.StopEffect(DashEffect);
		AnimController.AnimStateMin(5);
	}

	/// <summary>
	/// 魔杖
	/// </summary>
	public override void MagicWand(int itemId)
	{
		// The radius is read from GameGlobalData only when the wand is not already active.
		if (!AnimController.AnimStateCheck(12))
		{
			MagicWandTrans.gameObject.SetActive(true);
			MagicWandTrans.GetComponent<SphereCollider>().radius =SingletonNoMono<GameGlobalData>.Instance.magicwandPropScoperadius;
		}
		magicWandTime = ConfigDataT<PropData>.dataMap[itemId].basisTime*0.001f;
		// Unlike the magnet and dash, the wand has no pet bonus and no state check that blocks it.
		MagicWandTimer = Timer.CreateTimer(magicWandTime, MagicWandOver);
		
		AnimController.AnimStateAdd(12);

	}

    private void MagicWandOver(ParamTable pt)
	{

		magicWandTime = 0;
		MagicWandTrans.gameObject.SetActive(false);
		AnimController.AnimStateMin(12);
	}

	/// <summary>
	/// 胜利效果
	/// </summary>
	public override void Win()
	{
		base.Win();
		// Screen effect 10002 is created after the base win handling.
		ScreenEffectManager.Instance.CreateScreenEffect(10002);
	}
}
