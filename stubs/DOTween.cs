// Stand-in for DOTween (DG.Tweening): tweens that change a transform over simulated time and call
// OnComplete at their end. Not DOTween's code.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal Transform target;
        internal float duration;
        internal Action<float> apply;
        float elapsed;
        int loops = 1;
        Ease ease;
        Action onComplete;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        // -1 loops for ever.
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }
        // Nothing here looks tweens up by id.
        public Tween SetId(object id) => this;
        public Tween OnComplete(Action action) { onComplete = action; return this; }

        internal void Step(float deltaTime)
        {
            if (target == null)
            {
                PlayerLoop.tweens.Remove(this);
                return;
            }
            elapsed += deltaTime;
            float t = Math.Min(elapsed / duration, 1);
            // OutBack overshoots a little before it settles.
            apply(ease == Ease.OutBack ? 1 + 2.70158f * MathF.Pow(t - 1, 3) + 1.70158f * MathF.Pow(t - 1, 2) : t);
            if (t < 1) return;
            if (loops < 0 || --loops > 0)
            {
                elapsed = 0;
                return;
            }
            PlayerLoop.tweens.Remove(this);
            try { onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static class ShortcutExtensions
    {
        static Tween Add(Transform target, float duration, Action<float> apply)
        {
            var tween = new Tween { target = target, duration = duration, apply = apply };
            PlayerLoop.tweens.Add(tween);
            return tween;
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Add(target, duration, t => target.localScale = from + (Vector3.one * endValue - from) * t);
        }

        // Stops every tween on the target where it stands; returns how many.
        public static int DOKill(this Transform target) => PlayerLoop.tweens.RemoveAll(t => t.target == target);

        // Swings the scale by punch and back, settling at the start.
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = target.localScale;
            return Add(target, duration, t => target.localScale = from + punch * (MathF.Sin(t * MathF.PI * vibrato) * (1 - t)));
        }

        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            Vector3 from = target.localPosition;
            return Add(target, duration, t => target.localPosition = from
                + new Vector3(MathF.Sin(t * 2 * MathF.PI * vibrato), MathF.Cos(t * 2 * MathF.PI * vibrato), 0) * (strength * (fadeOut ? 1 - t : 1)));
        }
    }
}
