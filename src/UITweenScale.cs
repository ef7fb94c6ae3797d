/*
 * Scales from 'from' to 'to' by the tween factor; both default to one, leaving scale unchanged.
 */
using UnityEngine;

namespace UGUI
{
    public class UITweenScale : UITweenerBase
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        protected override void OnUpdate(float factor)
        {
            transform.localScale = from + (to - from) * factor;
        }
    }
}
