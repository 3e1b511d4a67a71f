/*
 * Behavior-tree action that, on each update, stores the result of GetHighHole in
 * EnemyAIHoleCtrl.m_TargetEnemy. It reports Running while that result is null and Success once a
 * hole is set. OnStart caches the EnemyAIHoleCtrl.
 */
using BehaviorDesigner.Runtime.Tasks;
using BlackHole.Player;
using UnityEngine;

[TaskDescription("寻找比自己等级高的AI")]
[TaskCategory("CustomAction")]
public class FindHighHole : Action
{
    private EnemyAIHoleCtrl m_EnemyAIHoleCtrl = null;

    public override void OnStart()
    {
        m_EnemyAIHoleCtrl = transform.GetComponent<EnemyAIHoleCtrl>();
    }

    public override TaskStatus OnUpdate()
    {
        m_EnemyAIHoleCtrl.m_TargetEnemy = GetHighHole();

        if (m_EnemyAIHoleCtrl.m_TargetEnemy == null)
        {
            return TaskStatus.Running;
        }
        else
        {
            return TaskStatus.Success;
        }
    }

    private BlackHoleCtrl GetHighHole()
    {
        return null;
    }
}
