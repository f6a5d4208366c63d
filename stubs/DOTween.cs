// Replacement for DOTween (DG.Tweening): the tweens the game calls, each moving its value from where it is to the
// target over its duration as frames pass (Engine.Frame drives them), then calling onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Values move linearly here, while DOTween's default ease is OutQuad, so values in between
    /// differ although the ends and durations match. KillAll also returns nothing here, unlike
    /// DOTween's, which returns the count of tweens killed.
    /// </summary>
    public delegate void TweenCallback();

    public class Tweener
    {
        public TweenCallback onComplete;
        internal Action<float> apply;
        internal float duration;
        internal float elapsed;
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener To(float duration, Action<float> apply)
        {
            var tween = new Tweener { duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        public static void KillAll() { tweens.Clear(); }

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                tween.elapsed += deltaTime;
                tween.apply(tween.duration <= 0 ? 1 : tween.elapsed / tween.duration);
                if (tween.elapsed < tween.duration) continue;
                tweens.Remove(tween);
                if (tween.onComplete != null) tween.onComplete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTween.To(duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return DOTween.To(duration, t => target.localPosition = Vector3.Lerp(from, new Vector3(endValue, from.y, from.z), t));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return DOTween.To(duration, t => target.localPosition = Vector3.Lerp(from, new Vector3(from.x, endValue, from.z), t));
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            Color from = target.GetColor(property);
            return DOTween.To(duration, t => target.SetColor(property, Color.Lerp(from, endValue, t)));
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = target.color;
            return DOTween.To(duration, t => target.color = Color.Lerp(from, endValue, t));
        }
    }
}
