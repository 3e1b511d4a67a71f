// Stand-in for DOTween (DG.Tweening): settings and control extensions, and the Transform shortcuts.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Waits this long before the tween starts (only before it has started).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started)
            {
                t.delay = Math.Max(delay, 0f);
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Puts the tween at the end of the sequence; the sequence plays it from then on.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (t != null && t.active && !t.started)
            {
                s.AddTween(t);
            }
            return s;
        }

        /// <summary>Calls the callback when the sequence reaches atPosition seconds.</summary>
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            s.AddCallback(Math.Max(atPosition, 0f), callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Jumps to the end at once, firing callbacks, then kills the tween. Null or dead tweens are ignored.</summary>
        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.nested)
            {
                return;
            }
            if (t.TargetDestroyed)
            {
                t.active = false;
                return;
            }
            TweenManager.Run(t, t.duration);
        }

        /// <summary>Plays the tween; tweens already play from their creation, so this only passes it on.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Kills the tweens that play on this target, without completing them.</summary>
        public static int DOKill(this Component target)
        {
            return TweenManager.Kill(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = new Vector3(endValue, endValue, endValue);
            return Make(target, duration, () => start = target.localScale, k => target.localScale = start + (end - start) * k);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.localPosition.x, k =>
            {
                Vector3 p = target.localPosition;
                p.x = start + (endValue - start) * k;
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration, () => start = target.localPosition.y, k =>
            {
                Vector3 p = target.localPosition;
                p.y = start + (endValue - start) * k;
                target.localPosition = p;
            });
        }

        /// <summary>
        /// Shakes localPosition through about duration * vibrato random points, each turned back
        /// from the last by up to randomness degrees, shrinking to nothing when fadeOut; it ends
        /// where it started.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            Vector3 start = Vector3.zero;
            Vector3[] points = null;
            Tweener tween = Make(target, duration, () =>
            {
                start = target.localPosition;
                points = ShakePoints(Math.Max(1, (int)MathF.Round(duration * vibrato)), strength, randomness, fadeOut);
            }, k =>
            {
                float f = k * (points.Length - 1);
                int i = Math.Min((int)f, points.Length - 2);
                Vector3 offset = points[i] + (points[i + 1] - points[i]) * (f - i);
                Vector3 p = start + offset;
                if (snapping)
                {
                    p = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
                }
                target.localPosition = p;
            });
            return tween.SetEase(Ease.Linear);
        }

        private static Tweener Make(Transform target, float duration, Action startup, Action<float> setter)
        {
            Tweener tween = new Tweener(duration, startup, setter);
            tween.target = target;
            TweenManager.Add(tween);
            return tween;
        }

        private static Vector3[] ShakePoints(int count, float strength, float randomness, bool fadeOut)
        {
            Vector3[] points = new Vector3[count + 2];
            Vector3 dir = RandomUnit();
            for (int i = 1; i <= count; i++)
            {
                float size = fadeOut ? strength * (count - i + 1) / count : strength;
                points[i] = dir * size;
                Vector3 back = -dir;
                Vector3 side = RandomUnit();
                side = side - back * Vector3.Dot(side, back);
                if (side.magnitude < 0.001f)
                {
                    side = Math.Abs(back.x) < 0.9f ? new Vector3(1f, 0f, 0f) : new Vector3(0f, 1f, 0f);
                    side = side - back * Vector3.Dot(side, back);
                }
                side = side.normalized;
                float angle = UnityEngine.Random.Range(-randomness, randomness) * MathF.PI / 180f;
                dir = back * MathF.Cos(angle) + side * MathF.Sin(angle);
            }
            return points;
        }

        private static Vector3 RandomUnit()
        {
            float z = UnityEngine.Random.Range(-1f, 1f);
            float a = UnityEngine.Random.Range(0f, 2f * MathF.PI);
            float r = MathF.Sqrt(1f - z * z);
            return new Vector3(r * MathF.Cos(a), r * MathF.Sin(a), z);
        }
    }
}
