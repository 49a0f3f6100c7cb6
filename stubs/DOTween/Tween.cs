// Stand-in for DOTween (DG.Tweening): tweens that play on the stand-in engine's frame loop (EngineLoop.Tick),
// following DOTween's documented rules: autoplay on creation, delay before startup, start values read at startup,
// OnComplete on reaching the end going forward, autokill after completion, kill when the target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsedDelay, position;
        internal Ease easeType = Ease.OutQuad;
        internal bool autoKill = true, isIndependentUpdate, isRelative, isBackwards, isComplete;
        internal bool active = true, isPlaying = true, startupDone, delayComplete = true;
        internal TweenCallback onComplete;

        // Reads the start value from the target (and adds it to a relative end value).
        protected abstract void Startup();
        // Sets the target to the value at eased progress k.
        protected abstract void Apply(float k);

        internal bool TargetLost { get { return target is UnityEngine.Object o && o == null; } }

        internal void Update(float dt)
        {
            if (!delayComplete)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
                delayComplete = true;
            }
            Goto(position + (isBackwards ? -dt : dt), true);
        }

        // Moves to a position (clamped to 0..duration), applying the value and firing OnComplete when it reaches the end.
        internal void Goto(float to, bool fromUpdate)
        {
            if (!startupDone) { startupDone = true; Startup(); }
            bool wasComplete = isComplete;
            position = Math.Max(0f, Math.Min(duration, to));
            isComplete = position >= duration;
            Apply(duration > 0 ? EaseManager.Evaluate(easeType, position / duration) : 1f);
            if (isComplete && !wasComplete)
            {
                isPlaying = false;
                onComplete?.Invoke();
                if (autoKill) Kill();
            }
            else if (fromUpdate && isBackwards && position <= 0) isPlaying = false;
        }

        internal void DoPlay()
        {
            if (active && !isPlaying && ((!isBackwards && !isComplete) || (isBackwards && position > 0))) isPlaying = true;
        }

        // Goes back to the start and pauses; the delay plays again when includeDelay is true.
        internal void DoRewind(bool includeDelay)
        {
            if (!active) return;
            isPlaying = false;
            if (delay > 0)
            {
                elapsedDelay = includeDelay ? 0 : delay;
                delayComplete = !includeDelay;
            }
            if (position > 0 || !startupDone) Goto(0, false);
        }

        internal void DoComplete()
        {
            if (!active || isComplete) return;
            delayComplete = true;
            elapsedDelay = delay;
            Goto(duration, false);
            isPlaying = false;
        }

        internal void Kill()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            DOTween.tweens.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
        protected abstract void SetStart(object value);
        protected abstract void SetEnd(object value);

        // Changes the end value (or both values, and the duration when given) and rewinds the tween without pausing it.
        public Tweener ChangeEndValue(object newEndValue)
        {
            if (!Prepare(-1)) return this;
            SetEnd(newEndValue);
            return Rewound();
        }

        public Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration)
        {
            if (!Prepare(newDuration)) return this;
            SetStart(newStartValue);
            SetEnd(newEndValue);
            return Rewound();
        }

        private bool Prepare(float newDuration)
        {
            if (!active) return false;
            if (newDuration > 0) duration = newDuration;
            if (!startupDone) { startupDone = true; Startup(); }
            return true;
        }

        private Tweener Rewound()
        {
            isComplete = false;
            Goto(0, false);
            return this;
        }
    }

    /// <summary>A tweener over one value of type T, read and written through a getter and a setter.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private T startValue, endValue;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.endValue = endValue;
            this.duration = Math.Max(0f, duration); this.lerp = lerp; this.add = add;
            DOTween.Add(this);
        }

        protected override void Startup()
        {
            startValue = getter();
            if (isRelative) endValue = add(startValue, endValue);
        }

        protected override void Apply(float k) { setter(lerp(startValue, endValue, k)); }
        protected override void SetStart(object value) { startValue = Cast(value); }
        protected override void SetEnd(object value) { endValue = Cast(value); }

        private static T Cast(object value)
        {
            if (value is T t) return t;
            throw new ArgumentException("DOTween: value of type " + (value == null ? "null" : value.GetType().Name) + " given to a tween of " + typeof(T).Name);
        }
    }

    /// <summary>The tween manager: advances every playing tween once a frame.</summary>
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        // A reset of the engine kills the tweens of the old run.
        static DOTween()
        {
            EngineLoop.Resetting += () => { foreach (var t in tweens.ToArray()) t.Kill(); };
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            // Re-hooked on every new tween, so the handler is there exactly once even after the loop was reset.
            EngineLoop.Tick -= Update;
            EngineLoop.Tick += Update;
        }

        private static void Update()
        {
            float scaled = Time.deltaTime, unscaled = Time.unscaledDeltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetLost) { t.Kill(); continue; }
                // A throwing callback is logged, as DOTween does, and the other tweens go on.
                try { if (t.isPlaying) t.Update(t.isIndependentUpdate ? unscaled : scaled); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
