// Stand-in for the tweening library: tweens that move a value from its start to an end over a
// duration as the frames pass, with ease, loops, a completion callback and Kill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool independent = DOTween.defaultTimeScaleIndependent;
        internal TweenCallback onComplete;
        internal bool killed;

        public void Kill() => killed = true;

        internal void Advance(float scaled, float unscaled)
        {
            elapsed += independent ? unscaled : scaled;
            while (duration > 0 && elapsed >= duration && (loops < 0 || loops > 1))
            {
                elapsed -= duration;
                if (loops > 0)
                    loops--;
            }
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(Eased(t));
            if (t >= 1 && loops >= 0)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        public static bool defaultTimeScaleIndependent;

        public static void Init() { }

        internal static void Advance(float scaled, float unscaled)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.killed && tween.target != null)
                    tween.Advance(scaled, unscaled);
                if (tween.killed || tween.target == null)
                    tweens.Remove(tween);
            }
        }

        /// <summary>
        /// This stub returns nothing and drops the tweens at once without calling their callbacks;
        /// DOTween's KillAll returns the number of tweens it killed.
        /// </summary>
        public static void KillAll() => tweens.Clear();

        internal static Tweener To(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return DOTween.To(target, duration, p => target.position = Vector3.Lerp(start, endValue, p));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.position.x;
            return DOTween.To(target, duration, p => target.position = new Vector3(start + (endValue - start) * p, target.position.y, target.position.z));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.rotation.eulerAngles;
            // Each Euler angle moves linearly on its own, so a turn from 350 to 10 degrees sweeps
            // back through 340 degrees; DOTween's DORotate defaults to RotateMode.Fast, which
            // takes the shortest way instead.
            return DOTween.To(target, duration, p => target.rotation = Quaternion.Euler(start.x + (endValue.x - start.x) * p,
                start.y + (endValue.y - start.y) * p, start.z + (endValue.z - start.z) * p));
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            float start = target.fieldOfView;
            return DOTween.To(target, duration, p => target.fieldOfView = start + (endValue - start) * p);
        }
    }
}
