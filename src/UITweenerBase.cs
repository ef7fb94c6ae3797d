/*
 * Each Update shifts a 0..1 progress value by frame time over duration in the current direction,
 * optionally eases it, and hands it to the subclass's OnUpdate. Direction zero idles; at either
 * end a Once tween stops while a PingPong one turns.
 */
using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// UGUI tween: PlayForward runs the factor from 0 to 1 over duration, PlayReverse back to 0.
    /// A PingPong tween plays back and forth while it is enabled.
    /// </summary>
    public abstract class UITweenerBase : MonoBehaviour
    {
        public enum Method { Linear, EaseIn, EaseOut, BackIn }
        public enum Style { Once, PingPong }

        public float duration = 1f;
        public bool ignoreTimeScale;
        public bool withoutCurve;
        public Method method;
        public Style style;

        private float mFactor;
        private int mDirection;

        public void PlayForward()
        {
            mDirection = 1;
        }

        public void PlayReverse()
        {
            mDirection = -1;
        }

        private void OnEnable()
        {
            if (style == Style.PingPong) mDirection = 1;
        }

        private void Update()
        {
            if (mDirection == 0)
            {
                return;
            }
            float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            // Duration is floored at 0.001 against division by zero; duration 2 at 60 fps moves
            // about 0.0083 a frame.
            mFactor = Mathf.Clamp01(mFactor + mDirection * dt / Mathf.Max(duration, 0.001f));
            // Clamp01 yields exactly 0 or 1 at the ends, so these equality tests hold.
            if (mFactor == 1 || mFactor == 0)
            {
                mDirection = style == Style.PingPong ? -mDirection : 0;
            }
            OnUpdate(withoutCurve ? mFactor : Curve(mFactor));
        }

        private float Curve(float t)
        {
            switch (method)
            {
                case Method.EaseIn: return t * t;
                case Method.EaseOut: return t * (2 - t);
                // Pulls back a little before moving on.
                case Method.BackIn: return t * t * (2.70158f * t - 1.70158f);
                default: return t;
            }
        }

        protected abstract void OnUpdate(float factor);
    }
}
