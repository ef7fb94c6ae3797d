/*
 * Sets local position on the straight line from 'from' to 'to' by the tween factor.
 */
using UnityEngine;

namespace UGUI
{
    public class UITweenPosition : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.localPosition = from + (to - from) * factor;
        }
    }
}
