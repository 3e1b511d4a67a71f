// Stand-in for QFramework's ActionKit repeat chain: this.Repeat(n).Event(a).Begin().DisposeWhen(c).OnDisposed(d), ticked once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QFramework
{
    public static class ActionKitExtensions
    {
        /// <summary>A repeat of the events added next; a count of zero or less repeats until disposed.</summary>
        public static IRepeat Repeat(this MonoBehaviour self, int repeatCount = -1)
        {
            return new RepeatAction(self, repeatCount);
        }
    }

    public interface IRepeat
    {
        IRepeat Event(Action onEvent);
        IActionController Begin();
    }

    public interface IActionController
    {
        IActionController DisposeWhen(Func<bool> condition);
        IActionController OnDisposed(Action onDisposed);
    }

    internal class RepeatAction : IRepeat, IActionController
    {
        private readonly MonoBehaviour mOwner;
        private readonly int mRepeatCount;
        private readonly List<Action> mEvents = new List<Action>();
        private Func<bool> mDisposeCondition;
        private Action mOnDisposed;
        private int mDoneCount;

        internal bool Disposed { get; private set; }

        public RepeatAction(MonoBehaviour owner, int repeatCount)
        {
            mOwner = owner;
            mRepeatCount = repeatCount;
        }

        public IRepeat Event(Action onEvent)
        {
            mEvents.Add(onEvent);
            return this;
        }

        public IActionController Begin()
        {
            // The runner sits on the owner's object, so the repeat pauses and ends with it.
            ActionRunner runner = mOwner.gameObject.GetComponent<ActionRunner>();
            if (runner == null)
            {
                runner = mOwner.gameObject.AddComponent<ActionRunner>();
            }
            runner.Add(this);
            return this;
        }

        public IActionController DisposeWhen(Func<bool> condition)
        {
            mDisposeCondition = condition;
            return this;
        }

        public IActionController OnDisposed(Action onDisposed)
        {
            mOnDisposed = onDisposed;
            return this;
        }

        /// <summary>One frame: check the dispose condition, then run the events once.</summary>
        internal void Tick()
        {
            if (Disposed)
            {
                return;
            }
            if (mDisposeCondition != null && mDisposeCondition())
            {
                Dispose();
                return;
            }
            foreach (Action onEvent in mEvents.ToArray())
            {
                onEvent?.Invoke();
            }
            mDoneCount++;
            if (mRepeatCount > 0 && mDoneCount >= mRepeatCount)
            {
                Dispose();
            }
        }

        internal void Dispose()
        {
            if (Disposed)
            {
                return;
            }
            Disposed = true;
            mOnDisposed?.Invoke();
        }
    }

    internal class ActionRunner : MonoBehaviour
    {
        private readonly List<RepeatAction> mActions = new List<RepeatAction>();

        internal void Add(RepeatAction action)
        {
            mActions.Add(action);
        }

        private void Update()
        {
            foreach (RepeatAction action in mActions.ToArray())
            {
                action.Tick();
            }
            mActions.RemoveAll(a => a.Disposed);
        }
    }
}
