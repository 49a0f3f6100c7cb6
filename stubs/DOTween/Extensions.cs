// Stand-in for DOTween's settings, control and shortcut extension methods (DG.Tweening), including the UI shortcuts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// This stub changes autoKill at any time while the tween is active, while DOTween ignores
        /// SetAutoKill once the tween has started.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { if (t.active) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t.active) t.easeType = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t.active) t.isIndependentUpdate = isIndependentUpdate; return t; }

        // Like DOTween, delay and relative only count before the tween has started.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t.active && !t.startupDone) { t.delay = delay; t.elapsedDelay = 0; t.delayComplete = delay <= 0; }
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { if (t.active && !t.startupDone) t.isRelative = isRelative; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t.active) t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { if (t.active) t.isPlaying = false; return t; }
        public static T Play<T>(this T t) where T : Tween { t.DoPlay(); return t; }
        public static void PlayForward(this Tween t) { if (!t.active) return; t.isBackwards = false; t.DoPlay(); }
        public static void PlayBackwards(this Tween t) { if (!t.active) return; t.isBackwards = true; t.DoPlay(); }

        /// <summary>
        /// In DOTween, includeDelay defaults to true and a new delay can also be passed; here
        /// includeDelay must always be given.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay)
        {
            if (!t.active) return;
            t.isBackwards = false;
            t.DoRewind(includeDelay);
            if (t.active) t.isPlaying = true;
        }

        public static void Complete(this Tween t) { t.DoComplete(); }
    }

    public static class ShortcutExtensions
    {
        private static TweenerCore<Vector3> V3(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return new TweenerCore<Vector3>(target, get, set, end, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);
        }

        public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration)
        {
            return V3(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        // Fast takes the shortest way to the end angles.
        public static TweenerCore<Vector3> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new TweenerCore<Vector3>(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration,
                (a, b, k) => { Vector3 d = b - a; return a + new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z)) * k; }, (a, b) => a + b);
        }

        private static float Shortest(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f; else if (angle < -180f) angle += 360f;
            return angle;
        }
    }

    /// <summary>DOTween's UI shortcuts.</summary>
    public static class DOTweenModuleUI
    {
        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration,
                (a, b, k) => a + (b - a) * k, (a, b) => a + b);
        }

        // Types the end text out character by character; while shorter than the start text, the start
        // text's remaining characters stay. Relative appends to the start text.
        public static TweenerCore<string> DOText(this Text target, string endValue, float duration)
        {
            return new TweenerCore<string>(target, () => target.text, s => target.text = s, endValue ?? "", duration, (a, b, k) =>
            {
                int n = Math.Max(0, Math.Min(b.Length, (int)Math.Round(b.Length * k)));
                // The typed part replaces the start text; at the end only the new text is left.
                return n < a.Length && n < b.Length ? b.Substring(0, n) + a.Substring(n) : b.Substring(0, n);
            }, (a, b) => a + b);
        }
    }
}
