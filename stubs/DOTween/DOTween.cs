// Stand-in for the DOTween tweening library (DG.Tweening): tweens run each frame on a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<T>(T value);
    public enum Ease { Linear, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, unscaled, killed, started;
        internal TweenCallback onComplete;
        internal Func<Tween, Action<float>> setup;
        Action<float> apply;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) Finish(); else killed = true;
        }

        void Finish()
        {
            if (!started) Begin();
            int total = loops < 0 ? 1 : Math.Max(loops, 1);
            apply(loopType == LoopType.Yoyo && total % 2 == 0 ? 0f : 1f);
            killed = true;
            onComplete?.Invoke();
        }

        void Begin() { started = true; apply = setup(this); }

        internal void Step(float dt)
        {
            if (killed) return;
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            elapsed += dt;
            float t = elapsed - delay;
            if (t < 0) return;
            if (!started) Begin();
            if (duration <= 0) { Finish(); return; }
            int loop = (int)(t / duration);
            if (loops >= 0 && loop >= Math.Max(loops, 1)) { Finish(); return; }
            float k = (t - loop * duration) / duration;
            apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - k : k);
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored in this stub, so every tween runs linearly; DOTween shapes progress
        /// with the chosen ease curve and uses OutQuad by default.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public class DOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween t in DOTween.tweens.ToArray())
            {
                try { t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { t.killed = true; Debug.LogError(e.ToString()); }
            }
            DOTween.tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;
        static DOTween() { Engine.OnReset += () => { tweens.Clear(); runner = null; }; }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(null, duration, tw => k => setter(startValue + (endValue - startValue) * k));
        }

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && Equals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        internal static Tweener Add(object target, float duration, Func<Tween, Action<float>> setup)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenRunner>();
            }
            Tweener t = new Tweener { target = target, duration = duration, setup = setup };
            tweens.Add(t);
            return t;
        }
    }

    /// <summary>
    /// This stub only holds waypoints and moves nothing; DOTween's path component tweens its object
    /// along the path.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }

    public static class ShortcutExtensions
    {
        static float End(Tween tw, float from, float to) { return tw.relative ? from + to : to; }

        /// <summary>
        /// snapping is ignored in this stub, as it is in the other shortcuts here; DOTween rounds
        /// the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMoveX(this Transform t, float to, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, tw => { float s = t.position.x, e = End(tw, s, to); return k => { Vector3 p = t.position; p.x = s + (e - s) * k; t.position = p; }; });
        }

        public static Tweener DOMoveY(this Transform t, float to, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, tw => { float s = t.position.y, e = End(tw, s, to); return k => { Vector3 p = t.position; p.y = s + (e - s) * k; t.position = p; }; });
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return DOTween.Add(t, duration, tw => { Vector3 s = t.localScale, e = tw.relative ? s + to : to; return k => t.localScale = s + (e - s) * k; });
        }

        public static Tweener DOScale(this Transform t, float to, float duration) { return t.DOScale(new Vector3(to, to, to), duration); }

        public static Tweener DOAnchorPosX(this RectTransform t, float to, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, tw => { float s = t.anchoredPosition.x, e = End(tw, s, to); return k => { Vector2 p = t.anchoredPosition; p.x = s + (e - s) * k; t.anchoredPosition = p; }; });
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float to, float duration, bool snapping = false)
        {
            return DOTween.Add(t, duration, tw => { float s = t.anchoredPosition.y, e = End(tw, s, to); return k => { Vector2 p = t.anchoredPosition; p.y = s + (e - s) * k; t.anchoredPosition = p; }; });
        }

        static Func<Tween, Action<float>> ColorTo(Func<Color> get, Action<Color> set, Color to)
        {
            return tw => { Color s = get(), e = tw.relative ? s + to : to; return k => set(s + (e - s) * k); };
        }

        static Func<Tween, Action<float>> FadeTo(Func<Color> get, Action<Color> set, float to)
        {
            return tw => { Color s = get(); float e = End(tw, s.a, to), a0 = s.a; return k => { Color c = get(); c.a = a0 + (e - a0) * k; set(c); }; };
        }

        public static Tweener DOColor(this Graphic g, Color to, float duration) { return DOTween.Add(g, duration, ColorTo(() => g.color, c => g.color = c, to)); }
        public static Tweener DOColor(this Material m, Color to, float duration) { return DOTween.Add(m, duration, ColorTo(() => m.color, c => m.color = c, to)); }
        public static Tweener DOColor(this Material m, Color to, string property, float duration) { return DOTween.Add(m, duration, ColorTo(() => m.GetColor(property), c => m.SetColor(property, c), to)); }
        public static Tweener DOFade(this Material m, float to, float duration) { return DOTween.Add(m, duration, FadeTo(() => m.color, c => m.color = c, to)); }

        public static Tweener DOFade(this CanvasGroup g, float to, float duration)
        {
            return DOTween.Add(g, duration, tw => { float s = g.alpha, e = End(tw, s, to); return k => g.alpha = s + (e - s) * k; });
        }

        /// <summary>
        /// richTextEnabled is ignored in this stub, so rich text tags are typed out like plain
        /// characters, while DOTween skips over them when it is true.
        /// </summary>
        public static Tweener DOText(this Text t, string to, float duration, bool richTextEnabled = true)
        {
            return DOTween.Add(t, duration, tw =>
            {
                string s = t.text ?? "";
                return k => { int n = (int)Math.Round(to.Length * Math.Min(k, 1f)); t.text = k >= 1f ? to : to.Substring(0, n) + (n < s.Length ? s.Substring(n) : ""); };
            });
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DOKill(this Material target, bool complete = false) { return DOTween.Kill(target, complete); }
    }
}
