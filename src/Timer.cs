/*
 * Counts down a duration by adding each Update's dt and calls the callback once with the shared
 * param when the time is used up. An optional interval callback ticks in between, and Reset clears
 * the counters so the timer runs again.
 */
using System;

/// <summary>
/// Countdown advanced only by Update(dt). The callback fires once when the time is used up; an
/// optional interval callback fires every interval until then. Reset re-arms it.
/// </summary>
public class Timer
{
    private float mDuration;
    private float mElapsed;
    private float mInterval;
    private float mIntervalElapsed;
    private bool mFinished;
    private Action<ParamTable> mCallback;
    private Action<ParamTable> mIntervalCallback;
    private ParamTable mParam;

    public static Timer CreateTimer(float seconds, Action<ParamTable> callback, ParamTable pt = null)
    {
        Timer timer = new Timer();
        timer.mDuration = seconds;
        timer.mCallback = callback;
        timer.mParam = pt;
        return timer;
    }

    public void SetIntervalCallback(float interval, Action<ParamTable> callback)
    {
        mInterval = interval;
        mIntervalCallback = callback;
    }

    public void Reset()
    {
        mElapsed = 0;
        mIntervalElapsed = 0;
        mFinished = false;
    }

    public void Update(float dt)
    {
        // A finished timer ignores updates until Reset, so the final callback fires once per run.
        if (mFinished)
        {
            return;
        }
        mElapsed += dt;
        // A zero or negative interval is skipped, since the loop below would never end.
        if (mIntervalCallback != null && mInterval > 0)
        {
            mIntervalElapsed += dt;
            // One large dt catches up several ticks, e.g. interval 1 and dt 2.5 fire twice and
            // keep 0.5. No tick fires in the step that reaches the duration.
            while (mIntervalElapsed >= mInterval && mElapsed < mDuration)
            {
                mIntervalElapsed -= mInterval;
                mIntervalCallback(mParam);
            }
        }
        if (mElapsed >= mDuration)
        {
            mFinished = true;
            if (mCallback != null) mCallback(mParam);
        }
    }
}
