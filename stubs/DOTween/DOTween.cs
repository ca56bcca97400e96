// Stands in for DOTween's core (tweens, sequences, eases, custom plugins): a small working replacement driven by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    /// <summary>
    /// Only these eases exist here; DOTween itself also has sine, cubic, expo, elastic, bounce and
    /// other families.
    /// </summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InBack, OutBack, InOutBack }
    /// <summary>
    /// DOTween also has an Incremental loop type, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        // The ease of new tweens, as the project's DOTween settings would set it.
        public static Ease defaultEaseType = Ease.Linear;
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        // Registers a new tween; after EngineHost.Reset destroyed the driver, the old tweens are dropped and a new driver made.
        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null) t.Kill();
                else if (t.isPlaying) t.Advance(dt);
            }
        }

        public static TweenerCore<float, float, NoOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(ValuePlugins.Float, getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(ValuePlugins.Vector3, getter, setter, endValue, duration);
        }

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) where TPlugOptions : struct
        {
            return Add(new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, duration));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }
    }

    /// <summary>
    /// Unlike DOTween's Tween, this one has no callbacks (OnComplete, OnUpdate and the like), no id
    /// and no timeScale.
    /// </summary>
    public abstract class Tween
    {
        public float easeOvershootOrAmplitude = 1.70158f;
        public float easePeriod;
        internal Ease easeType = DOTween.defaultEaseType;
        internal float duration, delay, delayLeft;
        internal double total; // position across loops; double so frame steps add up exactly
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative, autoKill = true, active = true, isPlaying = true, isBackwards, isComplete, startedUp;
        internal object target;

        internal double FullDuration { get { return loops < 0 ? double.PositiveInfinity : (double)duration * loops; } }
        internal abstract void Startup();
        internal abstract void Apply(float position);

        // Moves to a position counted across loops (Yoyo loops run backwards every second time) and applies it.
        internal void Goto(double to)
        {
            if (!startedUp) { startedUp = true; Startup(); }
            double full = FullDuration;
            total = Math.Max(0, Math.Min(to, full));
            float pos = 0;
            if (duration > 0)
            {
                int loop = total >= full ? loops - 1 : (int)(total / duration);
                pos = total >= full ? duration : (float)(total - (double)loop * duration);
                if (loopType == LoopType.Yoyo && loop % 2 == 1) pos = duration - pos;
            }
            Apply(pos);
        }

        internal void Advance(float dt)
        {
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            Goto(isBackwards ? total - dt : total + dt);
            if (isBackwards ? total > 0 : total < FullDuration) return;
            isPlaying = false;
            if (isBackwards) return;
            isComplete = true;
            if (autoKill) Kill();
        }

        internal void Play() { if (active && !(isBackwards ? total <= 0 : isComplete)) isPlaying = true; }
        internal void PlayDirection(bool backwards) { isBackwards = backwards; isComplete = !backwards && total >= FullDuration; Play(); }
        internal void Pause() { isPlaying = false; }

        internal void Rewind()
        {
            if (!active) return;
            Goto(0);
            isPlaying = isComplete = isBackwards = false;
            delayLeft = delay;
        }

        internal void Restart()
        {
            Rewind();
            isPlaying = active;
        }

        internal virtual void Kill()
        {
            active = isPlaying = false;
            DOTween.tweens.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
        // Gives the tween a new end value; snapStartValue makes the current value its new start.
        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue);
    }

    /// <summary>
    /// Only Append and Insert exist here; DOTween's Sequence also has Join, Prepend, intervals and
    /// callbacks.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        readonly List<float> starts = new List<float>();
        float last;

        internal Sequence() { }

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            if (t.loops < 0) t.loops = 1;
            items.Add(t);
            starts.Add(atPosition);
            duration = Math.Max(duration, atPosition + (float)t.FullDuration);
            return this;
        }

        internal override void Startup() { }

        // Puts every nested tween at its own time; going back in time they are visited last to first.
        internal override void Apply(float position)
        {
            bool back = position < last;
            last = position;
            for (int n = 0; n < items.Count; n++)
            {
                int i = back ? items.Count - 1 - n : n;
                Tween t = items[i];
                double local = Math.Max(0, Math.Min(position - starts[i], t.FullDuration));
                if (t.active && (t.startedUp ? local != t.total : local > 0)) t.Goto(local);
            }
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (Tween t in items) t.Kill();
        }
    }

    public static partial class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            return t;
        }

        // loops -1 repeats for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        // The end value is taken as an offset from the value at the start.
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = t.delayLeft = delay;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }
    }

    /// <summary>
    /// Only Restart and Kill are public here; DOTween's own extensions also give Play, Pause,
    /// Rewind, Complete, Goto and more.
    /// </summary>
    public static class TweenExtensions
    {
        // Back to the start and playing forward again.
        public static void Restart(this Tween t) { t.Restart(); }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete && t.active && t.loops > 0) t.Goto(t.FullDuration);
            t.Kill();
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // The hidden object whose Update moves every tween by the frame's scaled time.
    public class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// Tweens advance only in Update on scaled time; DOTween's late, fixed, manual and
        /// timescale-independent update choices do not exist here.
        /// </summary>
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal ABSTweenPlugin<T1, T2, TPlugOptions> tweenPlugin;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            tweenPlugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        // Runs on the first update: the start is read from the target then.
        internal override void Startup()
        {
            startValue = tweenPlugin.ConvertToStartValue(this, getter());
            if (isRelative) tweenPlugin.SetRelativeEndValue(this);
            tweenPlugin.SetChangeValue(this);
        }

        internal override void Apply(float position)
        {
            tweenPlugin.EvaluateAndApply(plugOptions, this, isRelative, getter, setter, position, startValue, changeValue, duration, false, UpdateNotice.None);
        }

        /// <summary>
        /// DOTween rewinds the tweener here without pausing it; this stub keeps its elapsed time,
        /// so the new end value applies from the current position on.
        /// </summary>
        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            if (!startedUp) { startedUp = true; Startup(); }
            endValue = (T2)newEndValue;
            if (snapStartValue) startValue = tweenPlugin.ConvertToStartValue(this, getter());
            tweenPlugin.SetChangeValue(this);
            return this;
        }

        internal override void Kill()
        {
            base.Kill();
            tweenPlugin.Reset(this);
        }
    }
}

namespace DG.Tweening.Core.Enums
{
    public enum UpdateNotice { None, RewindStep }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        // The eased fraction (0 to 1, Back overshoots) at time of duration.
        public static float Evaluate(Tween t, float time, float duration, float overshootOrAmplitude, float period)
        {
            return Evaluate(t.easeType, time, duration, overshootOrAmplitude, period);
        }

        internal static float Evaluate(Ease easeType, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0) return 1;
            float x = time / duration, s = overshootOrAmplitude, y;
            switch (easeType)
            {
                case Ease.Linear: return x;
                case Ease.InQuad: return x * x;
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x);
                case Ease.InBack: return x * x * ((s + 1) * x - s);
                case Ease.OutBack: y = x - 1; return y * y * ((s + 1) * y + s) + 1;
                case Ease.InOutBack:
                    s *= 1.525f;
                    if (x < 0.5f) { y = 2 * x; return y * y * ((s + 1) * y - s) / 2; }
                    y = 2 * x - 2; return (y * y * ((s + 1) * y + s) + 2) / 2;
                default: return x * (2 - x); // OutQuad
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
}

namespace DG.Tweening.Plugins.Core
{
    // A plugin tells a tween how to read, offset, measure and apply values of its type.
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        public virtual void Reset(TweenerCore<T1, T2, TPlugOptions> t) { }
        public virtual void SetFrom(TweenerCore<T1, T2, TPlugOptions> t, bool isRelative) { }
        public abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        public abstract void SetRelativeEndValue(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract void SetChangeValue(TweenerCore<T1, T2, TPlugOptions> t);
        public virtual float GetSpeedBasedDuration(TPlugOptions options, float unitsXSecond, T2 changeValue) { return unitsXSecond; }
        public abstract void EvaluateAndApply(TPlugOptions options, Tween t, bool isRelative, DOGetter<T1> getter, DOSetter<T1> setter,
            float elapsed, T2 startValue, T2 changeValue, float duration, bool usingInversePosition, UpdateNotice updateNotice);
    }
}

namespace DG.Tweening.Plugins
{
    // Values that add, subtract and scale: floats, vectors, colours, euler angles.
    public class ValuePlugin<T> : ABSTweenPlugin<T, T, NoOptions>
    {
        readonly Func<T, T, T> add, sub;
        readonly Func<T, float, T> scale;

        public ValuePlugin(Func<T, T, T> add, Func<T, T, T> sub, Func<T, float, T> scale)
        {
            this.add = add;
            this.sub = sub;
            this.scale = scale;
        }

        public override T ConvertToStartValue(TweenerCore<T, T, NoOptions> t, T value) { return value; }
        public override void SetRelativeEndValue(TweenerCore<T, T, NoOptions> t) { t.endValue = add(t.startValue, t.endValue); }
        public override void SetChangeValue(TweenerCore<T, T, NoOptions> t) { t.changeValue = sub(t.endValue, t.startValue); }

        public override void EvaluateAndApply(NoOptions options, Tween t, bool isRelative, DOGetter<T> getter, DOSetter<T> setter,
            float elapsed, T startValue, T changeValue, float duration, bool usingInversePosition, UpdateNotice updateNotice)
        {
            setter(add(startValue, scale(changeValue, EaseManager.Evaluate(t, elapsed, duration, t.easeOvershootOrAmplitude, t.easePeriod))));
        }
    }

    internal static class ValuePlugins
    {
        internal static readonly ValuePlugin<float> Float = new ValuePlugin<float>((a, b) => a + b, (a, b) => a - b, (a, k) => a * k);
        internal static readonly ValuePlugin<Vector3> Vector3 = new ValuePlugin<Vector3>((a, b) => a + b, (a, b) => a - b, (a, k) => a * k);
        internal static readonly ValuePlugin<Color> Color = new ValuePlugin<Color>((a, b) => a + b, (a, b) => a - b, (a, k) => a * k);
        // Euler angles by the shortest way round (each axis within 180 degrees).
        internal static readonly ValuePlugin<Vector3> Euler = new ValuePlugin<Vector3>((a, b) => a + b,
            (a, b) => new UnityEngine.Vector3(Wrap(a.x - b.x), Wrap(a.y - b.y), Wrap(a.z - b.z)), (a, k) => a * k);

        static float Wrap(float d)
        {
            d %= 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }
    }
}
