// Stand-in for DOTween (DG.Tweening): the DOTween entry points, the tween list and its hidden frame runner.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Tweens a float from the getter's value (read when the tween starts) to endValue.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            Tweener tween = new Tweener(duration, () => start = getter(), k => setter(start + (endValue - start) * k));
            tween.target = setter.Target as UnityEngine.Object;
            TweenManager.Add(tween);
            return tween;
        }

        /// <summary>Tweens a Color channel by channel from the getter's value to endValue.</summary>
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color start = default(Color);
            Tweener tween = new Tweener(duration, () => start = getter(), k => setter(new Color(
                start.r + (endValue.r - start.r) * k,
                start.g + (endValue.g - start.g) * k,
                start.b + (endValue.b - start.b) * k,
                start.a + (endValue.a - start.a) * k)));
            tween.target = setter.Target as UnityEngine.Object;
            TweenManager.Add(tween);
            return tween;
        }

        /// <summary>An empty sequence that plays as soon as the next frame ticks it.</summary>
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            TweenManager.Add(sequence);
            return sequence;
        }
    }

    /// <summary>The playing top-level tweens, moved each frame by the runner.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent runner;

        internal static void Add(Tween tween)
        {
            if (runner == null)
            {
                // No runner (first use, or the engine was started afresh): tweens left from before are dropped.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        /// <summary>Stops the playing top-level tweens of this target; returns how many.</summary>
        internal static int Kill(UnityEngine.Object target)
        {
            int killed = 0;
            foreach (Tween tween in tweens)
            {
                if (tween.active && !tween.nested && ReferenceEquals(tween.target, target))
                {
                    tween.active = false;
                    killed++;
                }
            }
            return killed;
        }

        /// <summary>Moves every tween by deltaTime. Tweens made during the tick start on the next one.</summary>
        internal static void Update(float deltaTime)
        {
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.active || tween.nested)
                {
                    continue;
                }
                if (tween.TargetDestroyed)
                {
                    tween.active = false;
                    continue;
                }
                tween.elapsed += deltaTime;
                if (tween.elapsed < tween.delay - Tween.Epsilon)
                {
                    continue;
                }
                Run(tween, tween.elapsed - tween.delay);
            }
            tweens.RemoveAll(t => !t.active || t.nested);
        }

        /// <summary>Moves a tween to a time; an error in a setter or callback stops that tween only.</summary>
        internal static void Run(Tween tween, float time)
        {
            try
            {
                tween.Goto(time);
            }
            catch (Exception e)
            {
                tween.active = false;
                Debug.LogWarning("DOTween: a tween was stopped by an error: " + e.GetType().Name + ": " + e.Message);
            }
            if (tween.completed)
            {
                tween.active = false;
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    /// <summary>The hidden runner on the "[DOTween]" object: ticks the tweens each frame.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }
}
