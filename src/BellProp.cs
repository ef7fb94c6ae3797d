/*
 * A bell pickup. The first GetItem after Init awards its value, plays the bell effect and sound,
 * recycles the bell and marks its slot in the section inactive. It then spawns a BellCheck zone at
 * the bell's position with radius 8, whose lifetime comes from the prop's configured basisTime.
 */
using UnityEngine;

public class BellProp : PropsBase
{
    const string TAG = "BellProp";
    int Count;
	
	public BellProp()
	{
	}

    public override void Init()
    {
        base.Init();
        Count = 0;
    }

    public override void GetItem()
    {
        if (mInit && !mTrigger)
        {
            GameCommand.AddValueByPropID(id, FlyID);

            MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position, EffectNameDef.Bell, false, false);

            GameData.Instance.GetItemTime = Time.time;
            AudioManager.Instance.PlayAudio("item_bell", Camera.main.transform, false, false, EnumDataDef.AudioType.Sound);
            GameData.Instance.ItemVoiceIndex++;

            Recycle(true);

            //更新section项
            SectionDetail mySdetail = SectionDetailsCache.Instance.GetDetails(mSectionID);
            if (mySdetail.pIsInit)
            {
                mySdetail.AddDeactivity(mItemIndex);
            }
            
            mTrigger = true;
        }

        Count++;

        // Count is reset only in Init, so a zone is spawned only on the first GetItem after Init;
        // later calls stop here.
        if (Count > 1)
        {
            return;
        }

        Transform t = SpawnManager.Instance.SpawnItem(TAG, "BellCheck", 5);

        if (null != t)
        {
            // basisTime is in milliseconds, so a value of 3000 gives a zone that lasts 3 seconds.
            t.GetComponent<BellCheck>().Init(ConfigDataT<PropData>.dataMap[id].basisTime * 0.001f);
            t.GetComponent<SphereCollider>().radius = 8;
            // The zone gets the bell's parent before it takes the bell's world position.
            t.parent = transform.parent;
            t.transform.position = transform.position;
        }   
    }
}
