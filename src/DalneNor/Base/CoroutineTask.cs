/*
 * Wraps an IEnumerator so that a CoroutineTaskManager can run, pause and stop it, and then reuse
 * the task. Init loads the enumerator and the callback and assigns a new id. Start asks the
 * manager to run Loop, which advances the wrapped enumerator one step per yield while the task is
 * running and not paused. When Loop ends, the callback receives whether Stop was called, and the
 * task hands itself to the manager's Recycle, so it can be loaded again with Init.
 */
using System.Collections;
using UnityEngine;

namespace DalneNor.Base
{
    public class CoroutineTask
    {
        //协程唯一ID
        public int id { get; private set; }
        //静态的下标，用以增加唯一的任务ID
        private static int m_index = 0;
        //执行对象
        private IEnumerator m_enumerator = null;
        //运行标志
        private bool m_running = false;
        //暂停标志
        private bool m_pause = false;
        //停止标志
        private bool m_stopped = false;
        //结束回调
        private System.Action<bool> m_finished = null;
        //协程管理对象
        private CoroutineTaskManager m_cm = null;
        public CoroutineTask(CoroutineTaskManager cm)
        {
            m_cm = cm;
        }
        //第一个参数是enumerator
        //第二个参数是结束时候的回调
        //第三个参数，是否立刻运行任务
        public void Init(IEnumerator enumerator, System.Action<bool> finishCallBack = null, bool startNow = false)
        {
            this.m_enumerator = enumerator;
            this.m_finished = finishCallBack;
            // Ids come from one static counter shared by all tasks, so each Init, including a
            // reuse, gets the next number.
            this.id = ++m_index;

            m_running = false;
            m_pause = false;
            m_stopped = false;

            if (startNow)
                Start();
        }

        //启动协程
        public void Start()
        {
            // Once stopped, Start does nothing until Init clears the flag.
            if (m_stopped)
                return;

            m_running = true;
            m_cm.StartCoroutine(Loop());
        }

        //停止协程
        public void Stop()
        {
            if (m_stopped)
                return;
            // Stop only ends the while loop at its next check, so the callback still runs and
            // receives true.
            m_stopped = true;
            m_running = false;
        }

        //暂停或者激活
        public void Pause(bool pause)
        {
            if (m_pause == pause)
                return;
            m_pause = pause;
        }

        private IEnumerator Loop()
        {
            // The first step of the enumerator runs one frame after Start, not at once.
            yield return null;

            while (m_running)
            {
                // While paused, Loop yields null each frame and the enumerator does not advance.
                if (m_pause)
                    yield return null;
                else
                {
                    if (m_enumerator.MoveNext())
                        yield return m_enumerator.Current;
                    else
                        m_running = false;
                }
            }

            if (m_finished != null)
                m_finished(m_stopped);

            m_cm.Recycle(this);
        }
    }
}
