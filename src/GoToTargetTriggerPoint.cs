/*
 * Sends the running role along a path when an object named GetItemBox enters this trigger, after
 * playing a sound and an optional spring animation. Reset re-arms the trigger and rewinds the
 * spring.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GoToTargetTriggerPoint : RoadTriggerPointBase
{
    public iTweenPath ipath;
    public float time;
    public Animation springAnim;
    /// <summary>
    /// Cached in Start for Reset; OnTriggerEnter fetches the collider again.
    /// </summary>
    private BoxCollider mTrigger;

    private void Start()
    {
        mTrigger = transform.GetComponent<BoxCollider>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.name == "GetItemBox")
        {
            // Disabling the collider makes the trigger fire once until Reset.
            transform.GetComponent<BoxCollider>().enabled = false;
            AudioManager.Instance.PlayAudio("item_tancuan", Camera.main.transform);

            if (springAnim != null)
            {
                springAnim.Play();
                //Spring effect

                MonoSingleton<EffectManager>.Instance.PlayEffect(springAnim.transform, EffectNameDef.Spring);
            }

            // Child order sets path order, and the role covers the whole path in time.
            Vector3[] points = new Vector3[transform.childCount];
            for (int i = 0; i < transform.childCount; i++)
            {
                points[i] = transform.GetChild(i).position;
            }

            RoleService.Instance.GetRunningRole().AnimController.GoPath(points, time);
        }
    }

    /// <summary>
    ///   重新开始动画
    /// </summary>
    public void Reset()
    {
        if (null != mTrigger)
        {
            mTrigger.enabled = true;
        }

        if (null != springAnim)
        {
            foreach (AnimationState animState in springAnim)
            {
                animState.time = 0;
            }

            // Sample applies the rewound pose before Stop, so the spring shows its first frame.
            springAnim.Sample();
            springAnim.Stop();
        }
    }
}
