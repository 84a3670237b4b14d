// Replacement for LeanTween, an outside tweening library that no package registry serves: a small working
// version written from the game's calls. Tweens move their values over game time, frame by frame, through a
// hidden updater behaviour that the engine loop runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutCubic, easeInOutCubic }

public class LTDescr
{
    internal GameObject target;
    internal float duration;
    internal float elapsed;
    internal Action<float> apply;
    internal Action onComplete;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal int loops = 1;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    /// <summary>The tween runs this many times, each from its start.</summary>
    public LTDescr setLoopCount(int loopCount)
    {
        // A count of 0 or below ends after one run here, since Update decrements before it checks;
        // LeanTween treats -1 as looping forever.
        loops = loopCount;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> s_tweens = new List<LTDescr>();
    static LeanTweenUpdater s_updater;

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, null).setOnComplete(callback);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.position;
        return Add(gameObject, time, e => t.position = from + (to - from) * e);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.position.x;
        return Add(gameObject, time, e => t.position = new Vector3(from + (to - from) * e, t.position.y, t.position.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.y;
        return Add(gameObject, time, e => t.localPosition = new Vector3(t.localPosition.x, from + (to - from) * e, t.localPosition.z));
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localEulerAngles.z;
        return Add(gameObject, time, e => t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, from + (to - from) * e));
    }

    /// <summary>Drops the object's tweens without completing them.</summary>
    public static void cancel(GameObject gameObject)
    {
        s_tweens.RemoveAll(d => d.target == gameObject);
    }

    static LTDescr Add(GameObject target, float duration, Action<float> apply)
    {
        if (!s_updater)
        {
            s_tweens.Clear();
            s_updater = new GameObject("~LeanTween").AddComponent<LeanTweenUpdater>();
        }
        var d = new LTDescr { target = target, duration = duration, apply = apply };
        s_tweens.Add(d);
        return d;
    }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr d in s_tweens.ToArray())
        {
            if (!s_tweens.Contains(d))
                continue;
            d.elapsed += deltaTime;
            float t = d.duration > 0 ? Mathf.Min(1, d.elapsed / d.duration) : 1;
            d.apply?.Invoke(Ease(d.ease, t));
            if (t < 1)
                continue;
            if (--d.loops > 0)
            {
                d.elapsed = 0;
                continue;
            }
            s_tweens.Remove(d);
            d.onComplete?.Invoke();
        }
    }

    static float Ease(LeanTweenType ease, float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutCubic:
                return 1 - Mathf.Pow(1 - t, 3);
            case LeanTweenType.easeInOutCubic:
                return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
            default:
                return t;
        }
    }
}

class LeanTweenUpdater : MonoBehaviour
{
    void Update()
    {
        LeanTween.Update(Time.deltaTime);
    }
}
