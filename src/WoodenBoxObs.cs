/*
 * A breakable box obstacle. Init makes its collider a trigger. GetItem checks the running role: if
 * the role is dropping, the box turns solid; if the role is invincible, the box breaks; otherwise
 * the player is marked stuck. BeAttack counts and reports the kill, plays a sound chosen by id,
 * despawns the box and spawns the configured reward items at its position. Any collider leaving
 * the trigger clears the stuck state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WoodenBoxObs : ObstacleBase
{
    const string TAG = "WoodenBox";

	public WoodenBoxObs()
	{
	}

    public override void Init()
    {
        GetComponent<BoxCollider>().isTrigger = true;
    }

    public override void GetItem()
    {
        Role role = SingletonNoMono<RoleService>.Instance.GetRunningRole();
            
        if (role.AnimController.CurAnimState == EnumDataDef.AnimState.Drop1 ||
			role.AnimController.CurAnimState == EnumDataDef.AnimState.Drop2 ||
			role.AnimController.CurAnimState == EnumDataDef.AnimState.FlyDrop)
        {
            // While the role is in a drop state, the box turns solid and none of the stuck or
            // break logic runs. Only Init makes the collider a trigger again.
            GetComponent<BoxCollider>().isTrigger = false;

            return;
        }

        if (role.InvincibleTime > 0)
        {
            // An invincible role clears the stuck state and breaks the box with no damage value.
            GameData.Instance.StuckState = 0;
            BeAttack(0);
        }
        else
        {
            GameData.Instance.StuckState = 1;
        }
    }

    public override void BeAttack(int hpDecrease)
    {
        string fileKey = string.Empty;

        // Ids outside these four leave fileKey empty, and the empty key is still passed to
        // PlayAudio.
        if (id == 10012 || id == 10014)
        {
            fileKey = "action_behit_wood";
        }
        else if (id == 10015)
        {
            fileKey = "action_behit_rock";
        }
        else if (id == 10013)
        {
            fileKey = "action_behit_ice";
        }

        GameData.Instance.KillObstacle++;

        PropTotalInfo totalInfo = new PropTotalInfo(1008, new Vector3(), 0, EnumDataDef.GameOtherInfo.BarInfo, EnumDataDef.GameOtherInfo.DestroyOb);
		MonoSingleton<PropManager>.Instance.PropDetailItem(totalInfo);

        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.ObDestroy, 1);

        AudioManager.Instance.PlayAudio(fileKey, transform, false, false, EnumDataDef.AudioType.Sound);

        GameData.Instance.StuckState = 0;

        // The box is despawned first, and its transform.position is read afterwards for the effect
        // and the rewards.
        SpawnManager.Instance.DespawnItem(transform);

        MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position, EffectNameDef.BoxBreak, false, false);

        // hitBarrierOutput maps an item key to a count. For example, an entry with key 5 and value
        // 3 spawns three items keyed "5".
        Dictionary<int, int> itemDictionaryDes = ConfigDataT<PropData>.dataMap[id].hitBarrierOutput;
        
        foreach (KeyValuePair<int, int> pair in itemDictionaryDes)
        {
            for (int i = 0; i < pair.Value; i++)
            {
                Transform prefab = SpawnManager.Instance.SpawnItem(TAG, pair.Key.ToString(), 5);
                if (prefab != null)
                {
                    // Each reward is detached from any parent and has its section and detail info
                    // cleared before Init runs.
                    prefab.parent = null;
                    prefab.Rotate(new Vector3(-90f, 0f, 0f));
                    prefab.transform.position = transform.position;

                    PropsBase propBase = prefab.GetComponent<PropsBase>();
                    if (null != propBase)
                    {
                        propBase.SetParentSection(null);
                        propBase.SetDetailInfo(string.Empty, 0);
                        propBase.Init();
                        propBase.AddWingAndFly(0); //添加物品会飞到玩家的功能
                    }
                }
            }
        }

        // The score comes from the same config row's uiScore.
        ObUpdateScore(transform, ConfigDataT<PropData>.dataMap[id].uiScore);
    }

    void OnTriggerExit(Collider other)
    {
        // Any collider that leaves, not only the role, clears StuckState.
        GameData.Instance.StuckState = 0;
    }
}
