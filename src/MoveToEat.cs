/*
 * Behavior-tree action that sends the AI hole toward m_TargetEat through
 * HoleMoveCtrl.OnHoleMoveAI. It stays Running until the move's completion callback clears the
 * target, resets FindCount and marks Success. Each update also clamps the hole's position inside
 * the world boundary.
 */
using BehaviorDesigner.Runtime.Tasks;
using BlackHole.Player;
using DG.Tweening;
using UnityEngine;


[TaskDescription("移动到目标位置")]
[TaskCategory("CustomAction")]
public class MoveToEat : Action
{
    private EnemyAIHoleCtrl m_EnemyAIHoleCtrl = null;
    private TaskStatus m_curTaskStatus;
    private Vector3 m_TargetPos;

    private Transform spinHolder = null;
    private Vector3 LocalPos => new Vector3(transform.position.x, 0f, transform.position.z);
    private Vector3 worldBoundary = new Vector3(210f, 0f, 210f);

    public override void OnStart()
    {
        spinHolder = transform.Find("SizeScaler/SpinHolder");
        m_EnemyAIHoleCtrl = transform.GetComponent<EnemyAIHoleCtrl>();

        m_TargetPos = new Vector3(m_EnemyAIHoleCtrl.m_TargetEat.position.x, 0f, m_EnemyAIHoleCtrl.m_TargetEat.position.z); ;
        // The distance passed is measured on the ground plane, since both points have y set to 0.
        m_EnemyAIHoleCtrl.HoleMoveCtrl.OnHoleMoveAI(m_TargetPos, Vector3.Distance(m_TargetPos, LocalPos), () =>
        {
            m_EnemyAIHoleCtrl.FindCount = 0;
            m_TargetPos = Vector3.zero;
            m_EnemyAIHoleCtrl.m_TargetEat = null;
            m_curTaskStatus = TaskStatus.Success;
        });

        m_curTaskStatus = TaskStatus.Running;
    }

    public override TaskStatus OnUpdate()
    {
        // x and z are held within ±210, and the zero y bound pins y to 0. For example, x 250
        // becomes 210.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -worldBoundary.x, worldBoundary.x), Mathf.Clamp(transform.position.y, -worldBoundary.y, worldBoundary.y), Mathf.Clamp(transform.position.z, -worldBoundary.z, worldBoundary.z));
        return m_curTaskStatus;
    }
}
