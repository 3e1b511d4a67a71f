// Stand-in for DOTween (DG.Tweening): the tween types (Tween, Tweener, Sequence), TweenCallback and Ease.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Easing curves used by the project; OutQuad is the default, as in DOTween.</summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutExpo,
        InOutCirc
    }

    /// <summary>
    /// Base of every tween. Position is the time played after the delay, from 0 to Duration.
    /// A tween is started up (reads its start value) the first time it is moved.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Times this close count as reached, so float sums of frame times land on whole seconds.</summary>
        internal const float Epsilon = 1e-4f;

        public TweenCallback onComplete;

        internal float delay;
        internal float duration;
        internal float position;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;
        internal bool started;
        internal bool completed;
        internal bool nested;
        internal UnityEngine.Object target;

        internal bool TargetDestroyed
        {
            get { return !ReferenceEquals(target, null) && target == null; }
        }

        /// <summary>Moves to a time (clamped to the duration); fires onComplete on reaching the end.</summary>
        internal void Goto(float time)
        {
            if (completed)
            {
                return;
            }
            bool first = !started;
            if (first)
            {
                started = true;
                Startup();
            }
            float previous = first ? -1f : position;
            position = time >= duration - Epsilon ? duration : Math.Max(time, 0f);
            Apply(previous, position);
            if (position >= duration)
            {
                completed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Apply(float previous, float current);
    }

    /// <summary>A tween of one value from its start (read at startup) to an end value.</summary>
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> setter;

        internal Tweener(float duration, Action startup, Action<float> setter)
        {
            this.duration = Math.Max(duration, 0f);
            this.startup = startup;
            this.setter = setter;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Apply(float previous, float current)
        {
            float k = duration > 0f ? current / duration : 1f;
            setter(Easing.Evaluate(ease, k));
        }
    }

    /// <summary>A timeline of tweens and callbacks, played as one tween.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> tweens = new List<Tween>();
        private readonly List<float> tweenStarts = new List<float>();
        private readonly List<TweenCallback> callbacks = new List<TweenCallback>();
        private readonly List<float> callbackTimes = new List<float>();

        internal Sequence()
        {
        }

        internal void AddTween(Tween tween)
        {
            tween.nested = true;
            tweenStarts.Add(duration);
            tweens.Add(tween);
            duration += tween.delay + tween.duration;
        }

        internal void AddCallback(float time, TweenCallback callback)
        {
            callbackTimes.Add(time);
            callbacks.Add(callback);
            duration = Math.Max(duration, time);
        }

        internal override void Apply(float previous, float current)
        {
            for (int i = 0; i < tweens.Count; i++)
            {
                Tween tween = tweens[i];
                float local = current >= duration ? tween.duration : current - tweenStarts[i] - tween.delay;
                if (local >= -Epsilon && tween.active && !tween.TargetDestroyed)
                {
                    tween.Goto(local);
                }
            }
            for (int i = 0; i < callbacks.Count; i++)
            {
                float time = callbackTimes[i];
                if (previous + Epsilon < time && time <= current + Epsilon && callbacks[i] != null)
                {
                    callbacks[i]();
                }
            }
        }
    }

    /// <summary>The easing formulas: each maps a fraction 0..1 of the duration to a fraction of the change.</summary>
    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return k;
                case Ease.OutExpo:
                    return k >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * k);
                case Ease.InOutCirc:
                    if (k < 0.5f)
                    {
                        return (1f - MathF.Sqrt(1f - 4f * k * k)) / 2f;
                    }
                    float m = 2f - 2f * k;
                    return (1f + MathF.Sqrt(1f - m * m)) / 2f;
                default:
                    return 1f - (1f - k) * (1f - k);
            }
        }
    }
}
