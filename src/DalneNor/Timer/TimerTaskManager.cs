/*
 * Runs named repeating callbacks on scaled frame time: Start puts a task in the manager's table
 * under its name, replacing any task of that name, and the manager's Update ticks every task in
 * the table each frame until the task stops itself after its last call.
 */
using System.Collections.Generic;
using DalneNor.Singleton;
using UnityEngine;
using UnityEngine.Events;

namespace DalneNor.Timer
{
    /// <summary>
    /// Named timers on the game's scaled time: a task calls back after its seconds, count times, and leaves
    /// the table of running tasks when it ends or is stopped.
    /// </summary>
    public class TimerTaskManager : CMonoSingleton<TimerTaskManager>
    {
        public Dictionary<string, UnityTimeTask> m_ExcuteTimeTaskDic = new Dictionary<string, UnityTimeTask>();

        public static UnityTimeTask CreateUnityTimeTask(string name, UnityAction callback, float seconds, int count, bool startNow)
        {
            UnityTimeTask task = new UnityTimeTask(name, callback, seconds, count);
            if (startNow) task.Start();
            return task;
        }

        private void Update()
        {
            // Ticking a copy lets callbacks start or stop tasks without changing the table
            // mid-loop.
            foreach (UnityTimeTask task in new List<UnityTimeTask>(m_ExcuteTimeTaskDic.Values))
            {
                task.Tick(Time.deltaTime);
            }
        }
    }

    public class UnityTimeTask
    {
        private readonly string name;
        private readonly UnityAction callback;
        private readonly float seconds;
        private int count;
        private float left;

        public UnityTimeTask(string name, UnityAction callback, float seconds, int count)
        {
            this.name = name;
            this.callback = callback;
            this.seconds = seconds;
            this.count = count;
        }

        public void Start()
        {
            left = seconds;
            TimerTaskManager.Instance.m_ExcuteTimeTaskDic[name] = this;
        }

        public void Stop()
        {
            // Removes the entry only if it is still this task, so a newer task under the same name
            // survives.
            if (TimerTaskManager.Instance.m_ExcuteTimeTaskDic.TryGetValue(name, out UnityTimeTask task) && task == this)
                TimerTaskManager.Instance.m_ExcuteTimeTaskDic.Remove(name);
        }

        internal void Tick(float deltaTime)
        {
            left -= deltaTime;
            // At most one call per tick and overshoot is dropped: seconds 2 and count 3 call back
            // at about 2, 4 and 6 seconds, then leave the table; a count of 0 or less still calls
            // once.
            if (left > 0) return;
            count--;
            left = seconds;
            // Stopping before the callback lets the callback start the task again.
            if (count <= 0) Stop();
            if (callback != null) callback();
        }
    }
}
