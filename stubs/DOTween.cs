// Stand-in for DOTween (DG.Tweening): linear tweens that a hidden behaviour steps by Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening;

public enum LoopType { Restart, Yoyo, Incremental }

public enum Ease { Linear }

public class Tween
{
    internal float duration, time;
    internal int loops = 1, loop;
    internal LoopType loopType;
    internal Ease ease;
    internal bool killed;
    // Sets the target at a progress: 0 is the start value, 1 the end value.
    internal Action<float> apply;
    internal Action onComplete;

    internal void Step(float deltaTime)
    {
        time += deltaTime;
        float k = duration > 0 ? Math.Min(time / duration, 1) : 1;
        // Progress stays linear whatever ease SetEase stored, whereas DOTween shapes it by the
        // ease curve.
        apply?.Invoke(loopType == LoopType.Incremental ? loop + k : loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - k : k);
        if (k < 1) return;
        time -= duration;
        if (++loop == loops)
        {
            killed = true;
            onComplete?.Invoke();
        }
    }
}

public class Tweener : Tween { }

class TweenUpdater : MonoBehaviour
{
    static TweenUpdater instance;
    List<Tween> tweens = new();

    internal static Tweener Run(float duration, Action<float> apply)
    {
        if (!instance) instance = new GameObject("[DOTween]").AddComponent<TweenUpdater>();
        var tween = new Tweener { duration = duration, apply = apply };
        instance.tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (var t in tweens.ToList())
            if (!t.killed) t.Step(Time.deltaTime);
        tweens.RemoveAll(t => t.killed);
    }
}

public static class DOVirtual
{
    public static Tween DelayedCall(float delay, Action callback) => TweenUpdater.Run(delay, null).OnComplete(callback);
}

public static class ShortcutExtensions
{
    public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
    {
        float from = t.localPosition.x;
        return TweenUpdater.Run(duration, p => t.localPosition = new Vector3(from + (endValue - from) * p, t.localPosition.y, t.localPosition.z));
    }

    public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
    {
        float from = t.localPosition.y;
        return TweenUpdater.Run(duration, p => t.localPosition = new Vector3(t.localPosition.x, from + (endValue - from) * p, t.localPosition.z));
    }

    public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
    {
        var from = t.localEulerAngles;
        // Euler angles are blended per component, so a turn from 350 to 10 degrees sweeps back
        // through 180, where DOTween's default rotate mode takes the short way.
        return TweenUpdater.Run(duration, p => t.localEulerAngles = from + (endValue - from) * p);
    }

    public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
    {
        float from = g.alpha;
        return TweenUpdater.Run(duration, p => g.alpha = from + (endValue - from) * p);
    }
}

public static class TweenSettingsExtensions
{
    public static T OnComplete<T>(this T t, Action action) where T : Tween
    {
        if (t != null) t.onComplete = action;
        return t;
    }

    public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
    {
        if (t != null)
        {
            t.loops = loops;
            t.loopType = loopType;
        }
        return t;
    }

    public static T SetEase<T>(this T t, Ease ease) where T : Tween
    {
        if (t != null) t.ease = ease;
        return t;
    }

    public static void Kill(this Tween t)
    {
        if (t != null) t.killed = true;
    }
}
