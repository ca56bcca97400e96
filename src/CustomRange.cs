using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

/// <summary>
/// The + and - operators are what CustomRangePlugin uses to compute change and relative values.
/// </summary>
public struct CustomRange
{
    public float min;
    public float max;

    public CustomRange(float min, float max)
    {
        this.min = min;
        this.max = max;
    }

    /// <summary>
    /// Just an example for implementing some critical operators for the Tweening. Here we wanted to use them + and - so we use them ^_^
    /// </summary>
    /// <param name="c1"> first range</param>
    /// <param name="c2"> second range</param>
    /// <returns> new Custom Range </returns>
    public static CustomRange operator +(CustomRange c1, CustomRange c2)
    {
        return new CustomRange(c1.min + c2.min, c1.max + c2.max);
    }

    /// <summary>
    /// Just an example for implementing some critical operators for the Tweening. Here we wanted to use them + and - so we use them ^_^
    /// </summary>
    /// <param name="c1"> first range</param>
    /// <param name="c2"> second range </param>
    /// <returns> new Custom Range </returns>
    public static CustomRange operator -(CustomRange c1, CustomRange c2)
    {
        return new CustomRange(c1.min - c2.min, c1.max - c2.max);
    }

}

/// <summary>
/// DOTween plugin that moves min and max independently with the same eased factor.
/// </summary>
public class CustomRangePlugin : ABSTweenPlugin<CustomRange, CustomRange, NoOptions>
{
    // MANDATORY - USED BY DOTWEEN. All these methods are mandatory to let DOTween do all the magic ^_^
    public override void Reset(TweenerCore<CustomRange, CustomRange, NoOptions> t)
    {
    }

    /// <summary>
    /// For a From tween the current value becomes the end and the given value, or current plus it
    /// when relative, becomes the start, applied at once. Example: current (0,10), relative
    /// (20,100) gives start (20,110).
    /// </summary>
    public override void SetFrom(TweenerCore<CustomRange, CustomRange, NoOptions> t, bool isRelative)
    {
        CustomRange tEndValue = t.endValue;
        t.endValue = t.getter();
        t.startValue = isRelative ? t.endValue + tEndValue : tEndValue;
        t.setter(t.startValue);
    }

    public override CustomRange ConvertToStartValue(TweenerCore<CustomRange, CustomRange, NoOptions> t, CustomRange value)
    {
        return value;
    }

    public override void SetRelativeEndValue(TweenerCore<CustomRange, CustomRange, NoOptions> t)
    {
        // Called before SetChangeValue, so the given end is the amount to add. Example: start (0,10)
        // with end (20,100) gives end (20,110).
        t.endValue = t.startValue + t.endValue;
    }

    public override void SetChangeValue(TweenerCore<CustomRange, CustomRange, NoOptions> t)
    {
        // Example: end (20,100) minus start (0,10) gives a change of (20,90).
        t.changeValue = t.endValue - t.startValue;
    }

    public override float GetSpeedBasedDuration(NoOptions options, float unitsXSecond, CustomRange changeValue)
    {
        // Speed-based tweens use the speed value itself as the duration, not scaled by the size of
        // the change.
        return unitsXSecond;
    }

    public override void EvaluateAndApply(NoOptions options, Tween t, bool isRelative, DOGetter<CustomRange> getter, DOSetter<CustomRange> setter,
        float elapsed, CustomRange startValue, CustomRange changeValue, float duration, bool usingInversePosition,
        UpdateNotice updateNotice)
    {
        // Find the right value for the elapsed time

        // Evaluate controls easing by using two points on the easing graph
        float interpolatedValue = DG.Tweening.Core.Easing.EaseManager.Evaluate(t, elapsed, duration, t.easeOvershootOrAmplitude, t.easePeriod);

        // startValue is a struct copy, so adding here leaves the tween's stored start intact.
        // Halfway on a linear ease: min 0 + 20 * 0.5 = 10, max 10 + 90 * 0.5 = 55.
        startValue.min += changeValue.min * interpolatedValue;
        startValue.max += changeValue.max * interpolatedValue;
        // Apply the value using the given setter
        setter(startValue);
    }
}
