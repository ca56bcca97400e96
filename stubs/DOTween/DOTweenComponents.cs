// Stands in for DOTween's components DOTweenAnimation, DOTweenPath and DOTweenVisualManager: a small working replacement; a scene sets their fields as the inspector would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins;

namespace DG.Tweening.Core
{
    /// <summary>
    /// DOTweenAnimation's own type list also covers punches, shakes and text; only these exist
    /// here.
    /// </summary>
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale, Color, Fade }

    // What the animation components share: the tween's settings, and the play controls the scripts call.
    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        public float duration = 1, delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true, autoKill = true;
        [NonSerialized] public Tween tween;

        protected abstract Tween CreateTween();

        void Start()
        {
            if (!Mine() && Made() != null && autoPlay) tween.Play();
        }

        // False also for the tween of the original that Instantiate copied into this field.
        bool Mine()
        {
            if (tween != null && !ReferenceEquals(tween.target, gameObject)) tween = null;
            return tween != null;
        }

        // The tween, made paused the first time it is needed; null when the object has nothing to animate.
        Tween Made()
        {
            if (Mine()) return tween;
            tween = CreateTween();
            if (tween != null) tween.SetEase(easeType).SetLoops(loops, loopType).SetAutoKill(autoKill).SetDelay(delay).SetTarget(gameObject).Pause();
            return tween;
        }

        public void DOPlay() { Made()?.Play(); }
        public void DOPlayForward() { Made()?.PlayDirection(false); }
        public void DOPlayBackwards() { Made()?.PlayDirection(true); }
        public void DORewind() { Made()?.Rewind(); }
        /// <summary>
        /// These three are internal here, whereas DOTween's component makes DORestart, DOPause and
        /// DOKill public like DOPlay.
        /// </summary>
        internal void DORestart() { Made()?.Restart(); }
        internal void DOPause() { Made()?.Pause(); }
        internal void DOKill() { Made()?.Kill(); }
    }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public DOTweenAnimationType animationType;
        public bool isRelative;
        public Vector3 endValueV3;
        public float endValueFloat;
        public Color endValueColor = Color.white;
        public RotateMode optionalRotationMode;

        // Moves, rotations and scales act on this transform; Color and Fade on its UI Graphic, else its renderer's material.
        protected override Tween CreateTween()
        {
            Transform tr = transform;
            Tween t;
            switch (animationType)
            {
                case DOTweenAnimationType.Move: t = tr.DOMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalMove: t = DOTween.To(() => tr.localPosition, x => tr.localPosition = x, endValueV3, duration); break;
                case DOTweenAnimationType.Rotate: t = tr.DORotate(endValueV3, duration, optionalRotationMode); break;
                case DOTweenAnimationType.LocalRotate:
                    t = DOTween.To(optionalRotationMode == RotateMode.Fast ? ValuePlugins.Euler : ValuePlugins.Vector3, () => tr.localEulerAngles, x => tr.localEulerAngles = x, endValueV3, duration);
                    break;
                case DOTweenAnimationType.Scale: t = DOTween.To(() => tr.localScale, x => tr.localScale = x, endValueV3, duration); break;
                case DOTweenAnimationType.Color:
                case DOTweenAnimationType.Fade:
                    Graphic g = GetComponent<Graphic>();
                    Renderer r = GetComponent<Renderer>();
                    if (g == null && r == null) return null;
                    DOGetter<Color> get = g != null ? () => g.color : () => r.material.color;
                    DOSetter<Color> set = g != null ? c => g.color = c : c => r.material.color = c;
                    if (animationType == DOTweenAnimationType.Color) t = DOTween.To(ValuePlugins.Color, get, set, endValueColor, duration);
                    else t = DOTween.To(() => get().a, a => { Color c = get(); c.a = a; set(c); }, endValueFloat, duration);
                    break;
                default: return null;
            }
            return t.SetRelative(isRelative);
        }
    }

    public class DOTweenPath : ABSAnimationComponent
    {
        public List<Vector3> wps = new List<Vector3>();
        public PathType pathType;
        public PathMode pathMode = PathMode.Full3D;
        public int pathResolution = 10;
        public bool isClosedPath;
        public AxisConstraint lockPosition, lockRotation;
        public float lookAhead;

        // From where the object is through the waypoints wps.
        protected override Tween CreateTween()
        {
            return transform.DOPath(wps.ToArray(), duration, pathType, pathMode, pathResolution).SetOptions(isClosedPath, lockPosition, lockRotation).SetLookAt(lookAhead);
        }
    }

    /// <summary>
    /// DOTween also offers RestartFromSpawnPoint here, and KillAndComplete and DestroyGameObject
    /// for disabling; this stub has only these.
    /// </summary>
    public enum OnEnableBehaviour { None, Play, Restart }
    public enum OnDisableBehaviour { None, Pause, Rewind, Kill }

    // Controls the animation components on its object as it is enabled and disabled.
    public class DOTweenVisualManager : MonoBehaviour
    {
        public OnEnableBehaviour onEnableBehaviour;
        public OnDisableBehaviour onDisableBehaviour;

        void OnEnable()
        {
            foreach (ABSAnimationComponent c in GetComponents<ABSAnimationComponent>())
            {
                if (onEnableBehaviour == OnEnableBehaviour.Play) c.DOPlay();
                else if (onEnableBehaviour == OnEnableBehaviour.Restart) c.DORestart();
            }
        }

        void OnDisable()
        {
            foreach (ABSAnimationComponent c in GetComponents<ABSAnimationComponent>())
            {
                if (onDisableBehaviour == OnDisableBehaviour.Pause) c.DOPause();
                else if (onDisableBehaviour == OnDisableBehaviour.Rewind) c.DORewind();
                else if (onDisableBehaviour == OnDisableBehaviour.Kill) c.DOKill();
            }
        }
    }
}
