// Stand-in for DOTween (DG.Tweening): a small working replacement for the tweens the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InCubic, InBack, InOutBack, OutBounce }
    public enum RotateMode { Fast, WorldAxisAdd }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Func<Action<float>> begin;
        internal Action<float> step;
        internal bool killed;
        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete) { if (step == null) step = begin(); step(1); }
            killed = true;
        }
    }
    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
    }

    // Tweens run on scaled simulated time, driven by Engine.Frame; the start value is read on the first step.
    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray()) if (!t.killed && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        internal static void Clear() { tweens.Clear(); }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                var o = t.target as UnityEngine.Object;
                if (!ReferenceEquals(o, null) && !o) { t.killed = true; continue; }
                try
                {
                    if (t.step == null) t.step = t.begin();
                    t.elapsed += dt;
                    if (t.elapsed >= t.duration - 1e-5f) { t.step(1); t.killed = true; }
                    else t.step(Eval(t.ease, t.elapsed / t.duration));
                }
                catch (Exception x) { Engine.Report(x); t.killed = true; } // a missing target kills the tween, as DOTween's safe mode does
            }
            tweens.RemoveAll(t => t.killed);
        }

        static float Eval(Ease e, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f, b = 7.5625f, d = 2.75f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InCubic: return t * t * t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                case Ease.OutBounce:
                    if (t < 1 / d) return b * t * t;
                    if (t < 2 / d) { t -= 1.5f / d; return b * t * t + 0.75f; }
                    if (t < 2.5f / d) { t -= 2.25f / d; return b * t * t + 0.9375f; }
                    t -= 2.625f / d;
                    return b * t * t + 0.984375f;
                default: return -t * (t - 2); // OutQuad, DOTween's default ease
            }
        }
    }

    public static class ShortcutExtensions
    {
        // k == 1 gives the end value exactly.
        static Vector3 L(Vector3 a, Vector3 b, float k) { return k == 1 ? b : Vector3.LerpUnclamped(a, b, k); }
        static Color L(Color a, Color b, float k) { return k == 1 ? b : Color.LerpUnclamped(a, b, k); }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Add(t, duration, () => { var a = t.position; return k => t.position = L(a, endValue, k); });
        }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.Add(t, duration, () => { var a = t.localScale; return k => t.localScale = L(a, endValue, k); });
        }
        public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(new Vector3(endValue, endValue, endValue), duration); }
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(t, duration, () =>
            {
                var q = t.rotation;
                if (mode == RotateMode.WorldAxisAdd) return k => t.rotation = Quaternion.Euler(endValue * k) * q;
                var a = q.eulerAngles;
                // Fast mode here lerps each Euler angle numerically from the read-back start
                // angles, so a turn can sweep the long way round; DOTween's Fast mode takes the
                // shortest rotation.
                return k => t.rotation = Quaternion.Euler(L(a, endValue, k));
            });
        }
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            return DOTween.Add(r, duration, () => { var a = r.color; return k => r.color = L(a, endValue, k); });
        }
        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return DOTween.Add(g, duration, () => { var a = g.color; return k => g.color = L(a, endValue, k); });
        }
        public static Tweener DOOffset(this Material m, Vector2 endValue, float duration)
        {
            return DOTween.Add(m, duration, () => { var a = m.mainTextureOffset; return k => m.mainTextureOffset = k == 1 ? endValue : a + (endValue - a) * k; });
        }
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DOKill(this Material target, bool complete = false) { return DOTween.Kill(target, complete); }
    }
}
