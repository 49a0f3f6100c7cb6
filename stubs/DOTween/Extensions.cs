// Stand-in for DOTween's settings, control and shortcut extension methods (DG.Tweening), including the UI shortcuts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t.active) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t.active) t.easeType = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t.active) t.isIndependentUpdate = isIndependentUpdate; return t; }

        // Like DOTween, delay and relative only count before the tween has started.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t.active && !t.startupDone) { t.delay = delay; t.elapsedDelay = 0; t.delayComplete = delay <= 0; }
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t.active && !t.startupDone) t.isRelative = isRelative; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onComplete = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onRewind = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { if (t.active) t.isPlaying = false; return t; }
        public static T Play<T>(this T t) where T : Tween { t.DoPlay(); return t; }
        public static void PlayForward(this Tween t) { if (!t.active) return; t.isBackwards = false; t.DoPlay(); }
        public static void PlayBackwards(this Tween t) { if (!t.active) return; t.isBackwards = true; t.DoPlay(); }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (!t.active) return;
            t.isBackwards = false;
            if (changeDelayTo >= 0) t.delay = changeDelayTo;
            t.DoRewind(includeDelay);
            if (t.active) t.isPlaying = true;
        }

        public static void Rewind(this Tween t, bool includeDelay = true) { t.DoRewind(includeDelay); }
        public static void Complete(this Tween t) { t.DoComplete(); }
        public static void Kill(this Tween t, bool complete = false) { t.DoKill(complete); }
        public static bool IsActive(this Tween t) { return t.active; }
        public static bool IsPlaying(this Tween t) { return t.active && t.isPlaying; }
        public static bool IsComplete(this Tween t) { return t.active && t.isComplete; }
    }

    public static class ShortcutExtensions
    {
        private static TweenerCore<Vector3> V3(Component target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
        {
            return new TweenerCore<Vector3>(target, get, set, end, duration, Lerp.Vector, (a, b) => a + b);
        }

        public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(target, () => target.localPosition, v => target.localPosition = snapping ? Round(v) : v, endValue, duration);
        }

        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // Fast takes the shortest way to the end angles, FastBeyond360 turns the full difference, and the
        // AxisAdd modes turn by endValue from the start rotation around the local or world axes.
        public static TweenerCore<Vector3> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd)
            {
                Quaternion from = Quaternion.identity;
                return V3(target, () => { from = target.localRotation; return Vector3.zero; },
                    v => target.localRotation = mode == RotateMode.LocalAxisAdd ? from * Quaternion.Euler(v) : Quaternion.Euler(v) * from, endValue, duration);
            }
            Func<Vector3, Vector3, float, Vector3> lerp = Lerp.Vector;
            if (mode == RotateMode.Fast)
                lerp = (a, b, k) => { Vector3 d = b - a; return a + new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z)) * k; };
            return new TweenerCore<Vector3>(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration, lerp, (a, b) => a + b);
        }

        private static float Shortest(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f; else if (angle < -180f) angle += 360f;
            return angle;
        }

        private static Vector3 Round(Vector3 v) { return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)); }
    }

    /// <summary>DOTween's UI shortcuts.</summary>
    public static class DOTweenModuleUI
    {
        private static TweenerCore<float> Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration)
        {
            return new TweenerCore<float>(target, get, set, end, duration, Lerp.Float, (a, b) => a + b);
        }

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        // Types the end text out character by character; while shorter than the start text, the start
        // text's remaining characters stay. Relative appends to the start text.
        public static TweenerCore<string> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            return new TweenerCore<string>(target, () => target.text, s => target.text = s, endValue ?? "", duration, (a, b, k) =>
            {
                int n = Math.Max(0, Math.Min(b.Length, (int)Math.Round(b.Length * k)));
                return n < a.Length ? b.Substring(0, n) + a.Substring(n) : b.Substring(0, n);
            }, (a, b) => a + b);
        }
    }
}
