// Replacement for the LeanTween plug-in: only what the game calls. Linear value tweens, advanced
// by Time.deltaTime from a behaviour of its own on the frame loop, as the plug-in does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal readonly GameObject target;
    private float from;
    private float to;
    private readonly float time;
    private float passed;
    private bool pingPong;
    private Action<float> onUpdate;
    private Action onComplete;

    internal LTDescr(GameObject pTarget, float pFrom, float pTo, float pTime)
    {
        target = pTarget;
        from = pFrom;
        to = pTo;
        time = pTime;
    }

    public LTDescr setOnUpdate(Action<float> pOnUpdate)
    {
        onUpdate = pOnUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action pOnComplete)
    {
        onComplete = pOnComplete;
        return this;
    }

    /// <summary>Runs back and forth until cancelled.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    /// <summary>Returns true once the tween has completed.</summary>
    internal bool Advance(float pDeltaTime)
    {
        passed += pDeltaTime;
        float ratio = time > 0 ? Math.Min(passed / time, 1) : 1;
        onUpdate?.Invoke(from + (to - from) * ratio);
        if (ratio < 1)
            return false;
        if (pingPong)
        {
            passed = Math.Max(passed - time, 0);
            (from, to) = (to, from);
            return false;
        }
        onComplete?.Invoke();
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    private static LeanTween driver;
    private readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(GameObject pTarget, float pFrom, float pTo, float pTime)
    {
        if (driver == null)
            driver = new GameObject("~LeanTween").AddComponent<LeanTween>();
        LTDescr tween = new LTDescr(pTarget, pFrom, pTo, pTime);
        driver.tweens.Add(tween);
        return tween;
    }

    public static LTDescr value(GameObject pTarget, Action<float> pOnUpdate, float pFrom, float pTo, float pTime)
    {
        return value(pTarget, pFrom, pTo, pTime).setOnUpdate(pOnUpdate);
    }

    /// <summary>Drops every tween of the object without calling its completion.</summary>
    public static void cancel(GameObject pTarget)
    {
        if (driver != null)
            driver.tweens.RemoveAll(t => t.target == pTarget);
    }

    private void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
            if (tweens.Contains(tween) && tween.Advance(Time.deltaTime))
                tweens.Remove(tween);
    }
}
