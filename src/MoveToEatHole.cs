/*
 * Behavior-tree action that chases m_TargetEnemy through HoleMoveCtrl.OnFollowHole while a named
 * timer task runs alongside the chase. The timer's callback, or coming within 0.1 units of the
 * target, turns the status to Failure. If a timer is already listed under the same key, the task
 * fails from the start.
 */
using BehaviorDesigner.Runtime.Tasks;
using BlackHole.Player;
using DalneNor.Singleton;
using DalneNor.Timer;
using UnityEngine;

//PlayerState没处理好  先不用
[TaskDescription("移动去吃Hole")]
[TaskCategory("CustomAction")]
public class MoveToEatHole : Action
{
    private EnemyAIHoleCtrl m_EnemyAIHoleCtrl = null;
    UnityTimeTask m_UnityTimeTask;
    private BehaviorDesigner.Runtime.Tasks.TaskStatus m_TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
    public override void OnStart()
    {
        m_EnemyAIHoleCtrl = transform.GetComponent<EnemyAIHoleCtrl>();
        // The key is the hole's name plus "EatHole", so holes sharing a name share the key.
        if (CMonoSingleton<TimerTaskManager>.Instance.m_ExcuteTimeTaskDic.ContainsKey(transform.name + "EatHole"))
        {
            m_TaskStatus= BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        else
        {
            m_UnityTimeTask = TimerTaskManager.CreateUnityTimeTask(transform.name + "EatHole", () =>
            {
                m_TaskStatus= BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }, 5, 1, false);
            // Without a target, the timer is created but not started.
            if (m_EnemyAIHoleCtrl.m_TargetEnemy != null)
            {
                m_TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
                if (m_TaskStatus == BehaviorDesigner.Runtime.Tasks.TaskStatus.Running)
                {
                    m_UnityTimeTask.Start();
                }
            }
        }

    }

    public override TaskStatus OnUpdate()
    {
        // Following happens only while Running, so a failed start leaves the hole where it is.
        if (m_TaskStatus == TaskStatus.Running)
        {
            m_EnemyAIHoleCtrl.HoleMoveCtrl.OnFollowHole(m_EnemyAIHoleCtrl.m_TargetEnemy.transform);

            if (Vector3.Distance(transform.position, m_EnemyAIHoleCtrl.m_TargetEnemy.transform.position) < .1f)
            {
                m_UnityTimeTask.Stop();
                m_TaskStatus = TaskStatus.Failure;
            }
        }
        return m_TaskStatus;
    }
}
