// Stand-in for DOTween (DG.Tweening): tweens, sequences and the shortcuts the scripts call. A small
// working replacement: tweens start at the next frame, capture their start values then, and advance on
// the frame clock (SceneRunner.Frame) with their ease and loops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InSine, OutSine, InOutSine, OutQuad, OutCubic, OutExpo }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        const double EPS = 1e-4;
        internal float duration;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true, started;
        double position;

        protected Tween() => DOTween.tweens.Add(this);

        protected virtual void OnStart() { }
        protected abstract void Goto(float pos);
        protected virtual void Rewind() { }

        /// <summary>Advances by dt; false once the tween is over.</summary>
        internal bool Update(float dt)
        {
            if (!started) { started = true; OnStart(); }
            position += dt;
            while (active)
            {
                if (duration > 0 && position < duration - EPS)
                {
                    Goto((float)position);
                    return active;
                }
                Goto(duration);
                completedLoops++;
                if (duration <= 0 || (loops >= 0 && completedLoops >= loops)) active = false;
                else { position -= duration; Rewind(); }
            }
            return false;
        }

        internal void Complete()
        {
            if (!started) { started = true; OnStart(); }
            Goto(duration);
        }

        internal float Eased(float t)
        {
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) t = 1 - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - MathF.Cos(t * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * t) - 1) / 2;
                case Ease.OutCubic: return 1 - MathF.Pow(1 - t, 3);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>One value driven from its start (read when the tween starts) by apply(eased time).</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> begin;
        Action<float> apply;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        protected override void OnStart() => apply = begin();
        protected override void Goto(float pos) => apply(Eased(duration > 0 ? pos / duration : 1));
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float time, TweenCallback call)> calls = new List<(float, TweenCallback)>();
        int next;

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            calls.Add((duration, callback));
            return this;
        }

        protected override void Goto(float pos)
        {
            while (active && next < calls.Count && calls[next].time <= pos + 1e-4f)
            {
                var c = calls[next++].call;
                SceneRunner.Guard(() => c());
            }
        }

        protected override void Rewind() => next = 0;
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            SceneRunner.tweenUpdate += Update;
            SceneRunner.resetting += tweens.Clear;
        }

        public static Sequence Sequence() => new Sequence();

        static void Update(float dt)
        {
            foreach (var t in tweens.ToList())
                if (t.active) t.Update(dt);
            tweens.RemoveAll(t => !t.active);
        }

        internal static Tweener To(float duration, Func<Action<float>> begin) => new Tweener(duration, begin);

        internal static Tweener To(float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, float, Vector3> at) =>
            To(duration, () => { Vector3 from = get(); return t => set(at(from, t)); });
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            DOTween.Sequence().AppendInterval(delay).AppendCallback(callback);

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            DOTween.To(duration, () => t => onVirtualUpdate(from + (to - from) * t));

        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate) =>
            DOTween.To(duration, () => t => onVirtualUpdate((int)Math.Round(from + (to - from) * t)));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    /// <summary>Safe on a null tween, as the scripts call them on tweens never started.</summary>
    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t.IsActive();

        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.IsActive()) return;
            if (complete) t.Complete();
            t.active = false;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform tr, float duration, Func<Vector3, float, Vector3> at) =>
            DOTween.To(duration, () => tr.position, v => tr.position = v, at);

        static Tweener Scale(Transform tr, float duration, Func<Vector3, float, Vector3> at) =>
            DOTween.To(duration, () => tr.localScale, v => tr.localScale = v, at);

        public static Tweener DOMove(this Transform tr, Vector3 end, float duration) => Move(tr, duration, (f, t) => Vector3.Lerp(f, end, t));
        public static Tweener DOMoveX(this Transform tr, float end, float duration) => Move(tr, duration, (f, t) => new Vector3(f.x + (end - f.x) * t, f.y, f.z));
        public static Tweener DOMoveY(this Transform tr, float end, float duration) => Move(tr, duration, (f, t) => new Vector3(f.x, f.y + (end - f.y) * t, f.z));
        public static Tweener DOMoveZ(this Transform tr, float end, float duration) => Move(tr, duration, (f, t) => new Vector3(f.x, f.y, f.z + (end - f.z) * t));

        public static Tweener DORotate(this Transform tr, Vector3 end, float duration) =>
            DOTween.To(duration, () => tr.eulerAngles, v => tr.eulerAngles = v, (f, t) => Vector3.Lerp(f, end, t));

        /// <summary>Through the points in turn, straight from one to the next.</summary>
        public static Tweener DOPath(this Transform tr, Vector3[] path, float duration, PathType pathType, PathMode pathMode) =>
            Move(tr, duration, (f, t) =>
            {
                float p = t * (path.Length - 1);
                int i = Math.Min((int)p, path.Length - 2);
                return Vector3.Lerp(path[i], path[i + 1], p - i);
            });

        public static Tweener DOScale(this Transform tr, Vector3 end, float duration) => Scale(tr, duration, (f, t) => Vector3.Lerp(f, end, t));
        public static Tweener DOScale(this Transform tr, float end, float duration) => tr.DOScale(Vector3.one * end, duration);

        /// <summary>Swings out by punch and back, vibrato times, dying away to the start scale.</summary>
        public static Tweener DOPunchScale(this Transform tr, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Scale(tr, duration, (f, t) => f + punch * (MathF.Sin(t * MathF.PI * (vibrato + 1)) * (1 - t)));

        /// <summary>Random shakes of up to strength, dying away (fadeOut) to the start scale.</summary>
        public static Tweener DOShakeScale(this Transform tr, float duration, float strength, int vibrato, float randomness, bool fadeOut) =>
            Scale(tr, duration, (f, t) => t >= 1 ? f : f + (Vector3)UnityEngine.Random.insideUnitCircle * (strength * (fadeOut ? 1 - t : 1)));

        static Tweener Anchor(RectTransform r, float duration, Func<Vector3, float, Vector3> at) =>
            DOTween.To(duration, () => r.anchoredPosition, v => r.anchoredPosition = v, at);

        public static Tweener DOAnchorPos(this RectTransform r, Vector2 end, float duration, bool snapping = false) => Anchor(r, duration, (f, t) => Vector3.Lerp(f, end, t));
        public static Tweener DOAnchorPosX(this RectTransform r, float end, float duration) => Anchor(r, duration, (f, t) => new Vector3(f.x + (end - f.x) * t, f.y, 0));
        public static Tweener DOAnchorPosY(this RectTransform r, float end, float duration) => Anchor(r, duration, (f, t) => new Vector3(f.x, f.y + (end - f.y) * t, 0));

        public static Tweener DOFade(this AudioSource a, float end, float duration) =>
            DOTween.To(duration, () => { float from = a.volume; return t => a.volume = from + (end - from) * t; });
    }
}
