// Replacement for DOTween (DG.Tweening): real interpolation on the engine's frames. A tween takes
// its start value when it starts, after its delay; DOKill calls no OnComplete, DOComplete does; a
// tween whose target is destroyed is killed. Only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutSine, OutQuad }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration, delay;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;
        internal int loops = 1;
        internal LoopType loopType;
        internal double elapsed;
        internal bool started, paused, killed;

        /// <summary>Advances one frame; true once the tween is over.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay - 1e-6) return false;
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            var played = elapsed - delay;
            var cycle = duration <= 0f ? 0 : (int)Math.Floor(played / duration + 1e-6);
            var done = loops >= 0 && (cycle >= loops || duration <= 0f);
            var t = done || duration <= 0f ? 1f : (float)((played - cycle * duration) / duration);
            if (done && loops > 0 && loopType == LoopType.Yoyo && loops % 2 == 0) t = 0f;
            else if (!done && loopType == LoopType.Yoyo && cycle % 2 == 1) t = 1f - t;
            apply(Eased(ease, Mathf.Clamp01(t)));
            return done;
        }

        private static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    /// <summary>The running tweens, advanced at the end of each engine frame.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            // Tweens advance here at the end of each engine frame, by a fixed 0.02 s, after the
            // scripts' Update and due Invoke calls. DOTween, by default, updates them during
            // Update with that frame's delta time.
            Engine.LateFrame += Update;
            Engine.ResetHooks += () => tweens.Clear();
        }

        internal static Tweener Add(object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        private static void Update()
        {
            foreach (var t in tweens.ToList())
            {
                if (t.killed || t.paused) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    Kill(t);
                    continue;
                }
                if (!t.Advance(Engine.FrameTime)) continue;
                Kill(t);
                t.onComplete?.Invoke();
            }
        }

        private static void Kill(Tween t)
        {
            t.killed = true;
            tweens.Remove(t);
        }

        /// <summary>Kills the tweens of a target; returns how many.</summary>
        public static int Kill(object target)
        {
            var found = tweens.Where(t => Equals(t.target, target)).ToList();
            found.ForEach(Kill);
            return found.Count;
        }

        /// <summary>Sends the finite tweens of a target to their end and calls their OnComplete; returns how many.</summary>
        public static int Complete(object target)
        {
            var found = tweens.Where(t => Equals(t.target, target) && t.loops >= 0).ToList();
            foreach (var t in found)
            {
                t.elapsed = t.delay + t.duration * t.loops;
                t.Advance(0f);
                Kill(t);
                t.onComplete?.Invoke();
            }
            return found.Count;
        }

        public static bool IsTweening(object target) => tweens.Any(t => Equals(t.target, target));

        internal static void SetPaused(object target, bool paused)
        {
            foreach (var t in tweens.Where(t => Equals(t.target, target))) t.paused = paused;
        }

        /// <summary>How many tweens run on a target, for the host to show.</summary>
        public static int Running(object target) => tweens.Count(t => Equals(t.target, target) && !t.paused);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform tr, Vector3 end, float duration, bool snapping = false)
        {
            var start = Vector3.zero;
            return DOTween.Add(tr, duration, () => start = tr.position, t =>
            {
                var p = Vector3.LerpUnclamped(start, end, t);
                tr.position = snapping ? new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z)) : p;
            });
        }

        public static Tweener DORotate(this Transform tr, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            var startRot = Quaternion.identity;
            var startEuler = Vector3.zero;
            return DOTween.Add(tr, duration, () =>
            {
                startRot = tr.rotation;
                startEuler = startRot.eulerAngles;
                if (mode == RotateMode.Fast)
                    end = startEuler + new Vector3(Delta(startEuler.x, end.x), Delta(startEuler.y, end.y), Delta(startEuler.z, end.z));
            }, t =>
            {
                if (mode == RotateMode.WorldAxisAdd) tr.rotation = Quaternion.Euler(end * t) * startRot;
                else tr.rotation = Quaternion.Euler(Vector3.LerpUnclamped(startEuler, end, t));
            });
        }

        private static float Delta(float from, float to)
        {
            var d = Mathf.Repeat(to - from, 360f);
            return d > 180f ? d - 360f : d;
        }

        public static Tweener DOScale(this Transform tr, Vector3 end, float duration)
        {
            var start = Vector3.zero;
            return DOTween.Add(tr, duration, () => start = tr.localScale, t => tr.localScale = Vector3.LerpUnclamped(start, end, t));
        }

        public static Tweener DOScale(this Transform tr, float end, float duration) => tr.DOScale(new Vector3(end, end, end), duration);

        public static Tweener DOFade(this SpriteRenderer sr, float end, float duration)
        {
            var start = 0f;
            return DOTween.Add(sr, duration, () => start = sr.color.a, t =>
            {
                var c = sr.color;
                c.a = start + (end - start) * t;
                sr.color = c;
            });
        }

        /// <summary>Moves through the points, from the current position, along a Catmull-Rom or straight path.</summary>
        public static Tweener DOPath(this Transform tr, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // pathMode and resolution are ignored in this stub. In DOTween, resolution sets how
            // finely a Catmull-Rom path is subdivided.
            Func<float, Vector3> at = null;
            return DOTween.Add(tr, duration, () => at = Path(tr.position, path, pathType), t => tr.position = at(t));
        }

        private static Func<float, Vector3> Path(Vector3 start, Vector3[] waypoints, PathType type)
        {
            var pts = new List<Vector3> { start };
            pts.AddRange(waypoints);
            var lengths = new List<float>();
            for (var i = 0; i + 1 < pts.Count; i++) lengths.Add(Mathf.Max(Vector3.Distance(pts[i], pts[i + 1]), 1e-4f));
            var total = lengths.Sum();
            return t =>
            {
                if (pts.Count == 1) return start;
                var d = t * total;
                var i = 0;
                for (; i < lengths.Count - 1 && d > lengths[i]; i++) d -= lengths[i];
                var u = Mathf.Clamp01(d / lengths[i]);
                if (type == PathType.Linear) return Vector3.LerpUnclamped(pts[i], pts[i + 1], u);
                var p0 = pts[Math.Max(i - 1, 0)];
                var p3 = pts[Math.Min(i + 2, pts.Count - 1)];
                return CatmullRom(p0, pts[i], pts[i + 1], p3, u);
            };
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        /// <summary>Pushes the position towards punch and springs back, ending where it started.</summary>
        public static Tweener DOPunchPosition(this Transform tr, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            var start = Vector3.zero;
            // elasticity and snapping are ignored here, and the push follows a fading sine.
            // DOTween uses elasticity for how far the position swings back past the start, and
            // snapping to round positions to whole numbers.
            return DOTween.Add(tr, duration, () => start = tr.localPosition,
                t => tr.localPosition = start + punch * (Mathf.Sin(t * Mathf.PI * Mathf.Max(vibrato, 1) / 2f) * (1f - t))).SetEase(Ease.Linear);
        }

        /// <summary>Shakes the rotation with a fading swing, ending where it started.</summary>
        public static Tweener DOShakeRotation(this Transform tr, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            var start = Quaternion.identity;
            // randomness is ignored and the swing is a steady sine about z alone. DOTween's shake
            // picks random directions on all axes.
            return DOTween.Add(tr, duration, () => start = tr.localRotation, t =>
            {
                var swing = strength * Mathf.Sin(t * Mathf.PI * 2f * Mathf.Max(vibrato, 1) / 2f) * (fadeOut ? 1f - t : 1f);
                tr.localRotation = start * Quaternion.Euler(0f, 0f, t >= 1f ? 0f : swing);
            }).SetEase(Ease.Linear);
        }

        /// <summary>
        /// complete is ignored here, so no tween is sent to its end. In DOTween, true completes the
        /// tweens before killing them.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);
        public static int DOComplete(this Component target) => DOTween.Complete(target);
        public static void DOPause(this Component target) => DOTween.SetPaused(target, true);
        public static void DOPlay(this Component target) => DOTween.SetPaused(target, false);
    }

    /// <summary>A tween set up on an object in the scene: scales it towards endValueV3 and back, for
    /// loops cycles (-1: forever), from Start until DOKill.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValueV3 = Vector3.one;
        public float duration = 1f;
        public int loops = -1;
        public LoopType loopType = LoopType.Yoyo;
        public Ease easeType = Ease.Linear;

        /// <summary>
        /// This stub always makes a scale tween. DOTweenAnimation in DOTween Pro chooses the kind
        /// of tween from its animation type.
        /// </summary>
        private void Start() => transform.DOScale(endValueV3, duration).SetEase(easeType).SetLoops(loops, loopType);

        public void DOKill() => transform.DOKill();
    }
}
