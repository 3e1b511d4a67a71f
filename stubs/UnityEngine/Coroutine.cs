// Stand-in for Unity's coroutines and yield instructions, run by the frame loop in Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Time moves by a fixed 1/60 second a frame, times timeScale, and advances once at the end of
    /// each Engine frame, where Unity measures each real frame. So WaitForSecondsRealtime also
    /// counts these fixed frames rather than wall-clock time.
    /// </summary>
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        private double waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready()
        {
            if (done) return false;
            if (owner.destroyed || !owner.owner.activeInHierarchy) { Stop(); return false; }
            if (waitFrame >= Time.frameCount && !(wait is WaitForSeconds) && !(wait is WaitForSecondsRealtime)) return false;
            switch (wait)
            {
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return Time.timeAsDouble >= waitUntil - 1e-6;
                case WaitForSecondsRealtime _: return Time.realtimeAsDouble >= waitUntil - 1e-6;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Step()
        {
            if (done) return;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y;
                waitFrame = Time.frameCount;
                if (y is WaitForSeconds ws) waitUntil = Time.timeAsDouble + ws.seconds;
                if (y is WaitForSecondsRealtime wr) waitUntil = Time.realtimeAsDouble + wr.waitTime;
                if (y is WaitForEndOfFrame && Engine.inEndOfFrame) waitFrame = Time.frameCount + 1;
                return;
            }
            Stop();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Unity resumes this after the next FixedUpdate, but nothing here does: it falls to the
    /// default case in Ready and resumes like yield null, in the next frame's coroutine pass after
    /// Update.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool finished;
        public bool isDone { get { return finished; } }
        /// <summary>
        /// This is fixed at 0.9 until Finish and 1 after it, where Unity's progress climbs from 0
        /// while loading.
        /// </summary>
        public float progress { get { return finished ? 1f : 0.9f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Finish()
        {
            finished = true;
            completed?.Invoke(this);
        }
    }

    public static class Time
    {
        private static double elapsed, unscaled;
        private static int frames;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)elapsed; } }
        public static float timeSinceLevelLoad { get { return (float)(elapsed - levelLoadTime); } }
        public static int frameCount { get { return frames; } }
        internal static double timeAsDouble { get { return elapsed; } }
        internal static double realtimeAsDouble { get { return unscaled; } }
        internal static double levelLoadTime;
        internal static void Advance()
        {
            elapsed += deltaTime;
            unscaled += unscaledDeltaTime;
            frames++;
        }
        internal static void Reset()
        {
            elapsed = unscaled = levelLoadTime = 0;
            frames = 0;
            timeScale = 1f;
        }
    }
}
