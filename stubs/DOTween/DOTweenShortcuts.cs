// Stands in for DOTween's shortcut extensions (moves, rotations, colours, shakes) and paths: a small working replacement.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's RotateMode also has WorldAxisAdd and LocalAxisAdd, which are absent here.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }
    [Flags] public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8 }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMove also takes a snapping flag; this one has none.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, NoOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, x => target.position = x, endValue, duration).SetTarget(target);
        }

        // Moves along X only; the other axes stay as they are.
        public static TweenerCore<float, float, NoOptions> DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration).SetTarget(target);
        }

        // Fast turns each euler axis the short way; FastBeyond360 turns the whole difference (a 360 is a full turn).
        public static TweenerCore<Vector3, Vector3, NoOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(mode == RotateMode.Fast ? ValuePlugins.Euler : ValuePlugins.Vector3, () => target.eulerAngles, x => target.eulerAngles = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Color, Color, NoOptions> DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(ValuePlugins.Color, () => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Color, Color, NoOptions> DOColor(this Material target, Color endValue, string property, float duration)
        {
            return DOTween.To(ValuePlugins.Color, () => target.GetColor(property), x => target.SetColor(property, x), endValue, duration).SetTarget(target);
        }

        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return target.transform.DOShakePosition(duration, strength, vibrato, randomness, snapping, fadeOut).SetTarget(target);
        }

        // Shakes the local position through vibrato points a second, each thrown roughly opposite the last
        // (randomness in degrees), smaller each time with fadeOut, back to the start at the end.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            Vector3[] pts = new Vector3[n + 1];
            Vector3 dir = RandomVector();
            for (int i = 1; i < n; i++)
            {
                dir = (-dir.normalized + RandomVector() * (randomness / 180)).normalized;
                pts[i] = dir * strength * (fadeOut ? 1 - (float)(i - 1) / n : 1);
            }
            Vector3 origin = target.localPosition;
            return DOTween.To(() => 0f, k =>
            {
                float f = k * n;
                int i = Math.Min((int)f, n - 1);
                Vector3 p = k < 1 ? origin + pts[i] + (pts[i + 1] - pts[i]) * (f - i) : origin;
                if (snapping && k < 1) p = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
                target.localPosition = p;
            }, 1f, duration).SetEase(Ease.Linear).SetTarget(target);
        }

        static Vector3 RandomVector()
        {
            return new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        }

        // The path starts where the target is when the tween starts and runs through the waypoints.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathMode and gizmoColor are taken but not used here; in DOTween, pathMode sets how
            // SetLookAt orients the target for 3D, top-down or side-scrolling paths.
            TweenerCore<Vector3, Path, PathOptions> t = DOTween.To(PathPlugin.Instance, () => target.position, x => target.position = x, new Path(pathType, path, resolution), duration);
            t.plugOptions.orientTarget = target;
            return t.SetTarget(target);
        }
    }

    public static partial class TweenSettingsExtensions
    {
        // A closed path comes back to its start; locked position axes stay put, locked rotation axes keep their angle.
        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath,
            AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.plugOptions.isClosedPath = closePath;
            t.plugOptions.lockPositionAxis = lockPosition;
            t.plugOptions.lockRotationAxis = lockRotation;
            return t;
        }

        // The target faces the point lookAhead (a fraction of the path) further on.
        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead)
        {
            t.plugOptions.lookAhead = lookAhead;
            return t;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        public bool isClosedPath;
        public AxisConstraint lockPositionAxis, lockRotationAxis;
        public float lookAhead;
        internal Transform orientTarget;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // Waypoints joined straight or by a Catmull-Rom curve, sampled so that a fraction of the path is that fraction of its length.
    public class Path
    {
        readonly PathType type;
        readonly Vector3[] wps;
        readonly int resolution;
        internal bool closed;
        Vector3[] pts;
        float[] lens;

        internal Path(PathType type, Vector3[] wps, int resolution)
        {
            this.type = type;
            this.wps = (Vector3[])wps.Clone();
            this.resolution = Math.Max(1, resolution);
        }

        // This path begun at start, closed back to it if asked, and sampled.
        internal Path From(Vector3 start, bool close)
        {
            List<Vector3> c = new List<Vector3> { start };
            c.AddRange(wps);
            if (close) c.Add(start);
            int steps = type == PathType.Linear ? 1 : resolution;
            List<Vector3> s = new List<Vector3> { start };
            for (int i = 0; i < c.Count - 1; i++)
                for (int k = 1; k <= steps; k++)
                    s.Add(type == PathType.Linear ? c[i + 1] : CatmullRom(c, i, (float)k / steps, close));
            Path p = new Path(type, wps, resolution) { closed = close, pts = s.ToArray(), lens = new float[s.Count] };
            for (int i = 1; i < s.Count; i++) p.lens[i] = p.lens[i - 1] + (s[i] - s[i - 1]).magnitude;
            return p;
        }

        static Vector3 CatmullRom(List<Vector3> c, int i, float u, bool closed)
        {
            int n = c.Count;
            Vector3 p0 = i > 0 ? c[i - 1] : closed ? c[n - 2] : c[0], p1 = c[i], p2 = c[i + 1], p3 = i + 2 < n ? c[i + 2] : closed ? c[1] : c[n - 1];
            return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
        }

        internal Vector3 Point(float pc)
        {
            if (pts.Length < 2) return pts[0];
            float d = Math.Clamp(pc, 0, 1) * lens[lens.Length - 1];
            int i = 1;
            while (i < lens.Length - 1 && lens[i] < d) i++;
            float seg = lens[i] - lens[i - 1];
            return seg > 0 ? pts[i - 1] + (pts[i] - pts[i - 1]) * ((d - lens[i - 1]) / seg) : pts[i];
        }
    }
}

namespace DG.Tweening.Plugins
{
    public class PathPlugin : ABSTweenPlugin<Vector3, Path, PathOptions>
    {
        internal static readonly PathPlugin Instance = new PathPlugin();

        public override Path ConvertToStartValue(TweenerCore<Vector3, Path, PathOptions> t, Vector3 value) { return t.endValue.From(value, t.plugOptions.isClosedPath); }
        /// <summary>
        /// Empty here, so SetRelative has no effect on path tweens; DOTween offsets the waypoints
        /// by the start position.
        /// </summary>
        public override void SetRelativeEndValue(TweenerCore<Vector3, Path, PathOptions> t) { }
        public override void SetChangeValue(TweenerCore<Vector3, Path, PathOptions> t) { t.changeValue = t.startValue; }

        public override void EvaluateAndApply(PathOptions options, Tween t, bool isRelative, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            float elapsed, Path startValue, Path changeValue, float duration, bool usingInversePosition, UpdateNotice updateNotice)
        {
            float pc = EaseManager.Evaluate(t, elapsed, duration, t.easeOvershootOrAmplitude, t.easePeriod);
            setter(Lock(changeValue.Point(pc), getter(), options.lockPositionAxis));
            Transform tr = options.orientTarget;
            float la = options.lookAhead;
            if (la <= 0 || tr == null) return;
            float from = changeValue.closed ? pc : Math.Min(pc, 1 - la);
            Vector3 dir = changeValue.Point(changeValue.closed ? (from + la) % 1 : from + la) - changeValue.Point(from);
            if (dir.sqrMagnitude <= 0) return;
            tr.rotation = Quaternion.Euler(Lock(Quaternion.LookRotation(dir).eulerAngles, tr.eulerAngles, options.lockRotationAxis));
        }

        // v with the locked axes taken from kept.
        static Vector3 Lock(Vector3 v, Vector3 kept, AxisConstraint axes)
        {
            return new Vector3((axes & AxisConstraint.X) != 0 ? kept.x : v.x, (axes & AxisConstraint.Y) != 0 ? kept.y : v.y, (axes & AxisConstraint.Z) != 0 ? kept.z : v.z);
        }
    }
}
