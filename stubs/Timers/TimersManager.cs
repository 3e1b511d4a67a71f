// Stand-in for the Timers package (namespace Timers): a manager component that counts its timers down
// frame by frame and runs their callbacks. A timer ends with its owner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Timers
{
    public class TimersManager : MonoBehaviour
    {
        private class Timer
        {
            public UnityEngine.Object owner;
            public float interval;
            public float remaining;
            public Action callback;
        }

        private readonly List<Timer> mTimers = new List<Timer>();

        /// <summary>
        /// Runs the callback every `interval` seconds, for as long as the owner lives (or for good, with no owner).
        /// </summary>
        public void SetLoopableTimer(UnityEngine.Object owner, float interval, Action callback)
        {
            Timer timer = new Timer();
            timer.owner = owner;
            timer.interval = interval;
            timer.remaining = interval;
            timer.callback = callback;
            mTimers.Add(timer);
        }

        private void Update()
        {
            foreach (Timer timer in mTimers.ToArray())
            {
                // An owner that was given and has since been destroyed ends the timer.
                if ((object)timer.owner != null && timer.owner == null)
                {
                    mTimers.Remove(timer);
                    continue;
                }
                timer.remaining -= Time.deltaTime;
                if (timer.remaining <= 0f)
                {
                    timer.remaining += timer.interval > 0f ? timer.interval : Time.deltaTime;
                    if (timer.callback != null)
                    {
                        timer.callback();
                    }
                }
            }
        }
    }
}
